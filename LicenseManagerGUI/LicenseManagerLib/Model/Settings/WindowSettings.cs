using System.Windows;

namespace LicenseManagerLib.Model.Settings
{
    public class WindowSettings
    {
        public static readonly double Standart_Width = 800;
        public static readonly double Standart_Height = 500;

        /// <summary>
        /// These are nullable, so an unset size can be told from a stored one.
        /// </summary>
        public double? Width { get; set; }
        public double? Height { get; set; }
        public WindowState State { get; set; }

        public WindowSettings()
        {
        }

        public WindowSettings(double width, double height, WindowState state)
        {
            Width = width;
            Height = height;
            State = state;
        }
    }
}
