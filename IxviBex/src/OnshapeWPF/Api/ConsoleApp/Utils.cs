using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace OnshapeWPF.Api.ConsoleApp
{
    /// <summary>
    /// Helpers shared by both windows: the values kept in the user's registry (the refresh token
    /// "tn"), the content streams the Onshape client returns, and the resource pictures.
    /// </summary>
    public static class Utils
    {
        private const string RegistryPath = @"Software\TelbeRa\OnShape";

        /// <summary>
        /// Null when the value was never stored.
        /// </summary>
        public static string GetRegistry(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
            {
                return key?.GetValue(name) as string;
            }
        }

        /// <summary>
        /// A null value is stored as "", which callers read as "not signed in".
        /// </summary>
        public static void SetRegistry(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryPath))
            {
                key.SetValue(name, value ?? "");
            }
        }

        /// <summary>
        /// Reads a downloaded content stream through to its end and reports its size on the
        /// console. The stream is left at its end: callers seek back to the start before copying it.
        /// </summary>
        public static async Task ProcessContentStream(Stream stream)
        {
            byte[] buffer = new byte[81920];
            long total = 0;
            int read;
            while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
            {
                total += read;
            }
            Console.WriteLine("Content received: " + total + " bytes");
        }

        /// <summary>
        /// Converts a resource picture into a frozen BitmapImage that WPF controls can show.
        /// </summary>
        public static BitmapImage toBitmapImage(Bitmap bitmap)
        {
            using (var memory = new MemoryStream())
            {
                bitmap.Save(memory, ImageFormat.Png);
                memory.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = memory;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
