using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ObmeMex.View.UserControls
{
    /// <summary>
    /// true shows the element, false collapses it; the parameter "Reverse" swaps the two.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public static readonly BooleanToVisibilityConverter Instance = new BooleanToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value counts as false.
            bool visible = value is bool && (bool)value;
            // The parameter is matched ignoring case. A non-string parameter leaves the result as
            // it is.
            if ("Reverse".Equals(parameter as string, StringComparison.OrdinalIgnoreCase)) visible = !visible;
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: a two-way binding throws here on write-back.
            throw new NotSupportedException();
        }
    }
}
