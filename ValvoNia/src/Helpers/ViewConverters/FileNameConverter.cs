/*
 * One-way WPF value converter that shows only the file-name part of a bound path string.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;

namespace ValvoNia.Helpers.ViewConverters
{
    public class FileNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetFileName((string)value);
        }

        /// <summary>
        /// Returns the text after the last directory separator. If Path.GetFileName throws
        /// ArgumentException for the path, an empty string is shown instead.
        /// </summary>
        public static string GetFileName(string path)
        {
            try
            {
                return Path.GetFileName(path);
            }
            catch (ArgumentException)
            {
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
