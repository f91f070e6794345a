/*
 * Measures a WPF control with unlimited room, so the result is the width its content asks for, not
 * the width the surrounding layout gives it. The three public methods differ only in the control
 * type they accept.
 */
using System.Windows;
using System.Windows.Controls;

namespace LicenseManagerGUI.Helpers
{
    /// <summary>The width a control needs for its present content.</summary>
    public static class ViewElementSizeHelper
    {
        private static double MeasureWidth(FrameworkElement element)
        {
            // Measure refreshes DesiredSize, and the infinite bounds keep long content from being
            // cut to its parent's width.
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return element.DesiredSize.Width;
        }

        public static double GetButtonRealWidth(Button button)
        {
            return MeasureWidth(button);
        }

        public static double GetTextBlockRealWidth(TextBlock textBlock)
        {
            return MeasureWidth(textBlock);
        }

        public static double GetComboboxReadWidth(ComboBox comboBox)
        {
            return MeasureWidth(comboBox);
        }
    }
}
