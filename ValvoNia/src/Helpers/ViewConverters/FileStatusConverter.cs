/*
 * One-way WPF converter that maps an upload Status value to its localized label from the Strings
 * resources.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ValvoNia.Model;
using ValvoNiaLocalization.Properties;
using Status = SCStatistic.Model.Status;

namespace ValvoNia.Helpers.ViewConverters
{
    class FileStatusConverter : IValueConverter
    {
        /// <summary>
        /// The bound value must be a boxed Status; any other value throws on the cast instead of
        /// falling through to Unknown.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DisplayStatus((Status)value);
        }

        /// <summary>
        /// Each of the five listed states returns its own resource string. Any other enum value
        /// falls back to the literal Unknown, which is not localized.
        /// </summary>
        public static string DisplayStatus(Status status)
        {
            switch(status){
                case Status.Ready:
                    return Strings.StatusReady;
                case Status.Uploading:
                    return Strings.StatusUploading;
                case Status.Completed:
                    return Strings.StatusCompleted;
                case Status.Cancelled:
                    return Strings.StatusCancelled;
                case Status.Error:
                    return Strings.StatusError;
                default:
                    return ("Unknown");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
