/*
 * One-way WPF converter that shows, as readable text, the size of the file whose path it is bound
 * to.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using ValvoNia.Utils;

namespace ValvoNia.Helpers.ViewConverters
{
    class FileSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetSize((string)value);
        }

        /// <summary>
        /// Reads the file's length through FileInfo on each call and formats the byte count with
        /// Common.BytesToString.
        /// </summary>
        public static string GetSize(string path)
        {
            long size = new FileInfo(path).Length;

            return Common.BytesToString(size);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
