/*
 * WPF value converter that turns a cached image path string into a BitmapImage for binding. The
 * string "default" gives the embedded default picture. Any other string is loaded as a URI. A null
 * or non-string value gives null, and an exception while loading is logged and also falls back to
 * the default picture. ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using OnshapeWPF.Api.ConsoleApp;


using IxviBex.common;
using IxviBex.Properties;

namespace OnshapeWPF.Common
{
    public class StringToImageConverter : IValueConverter
    {
        /// <summary>
        /// Конвертер, принимающий путь к изображению из кэша, открывающий изображение и возвращающий BitmapImage
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object res = null;
            try
            {
                // Если преобразовать не удастся, то преобразование по умолчанию
                string cacheImgPath = value as string;
                // A null or non-string value skips loading, so res stays null and null is
                // returned.
                if (cacheImgPath != null)
                {

                    var image = new BitmapImage();

                    if (cacheImgPath.Equals(@"default"))
                    {
                        image = Utils.toBitmapImage(Resources.defaultPic);

                        return image;
                    }
                        

                  
                    image.BeginInit();
                    // IgnoreImageCache makes WPF re-read a file rewritten under the same path.
                    // OnLoad reads the whole image during EndInit, so the file is not left open.
                    image.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    // A relative or malformed path makes new Uri throw; the catch below then
                    // returns the default picture.
                    image.UriSource = new Uri(cacheImgPath);

                    image.EndInit();

                  


                    res = image;
                }

            }
            catch (Exception ex)
            {

                Console.WriteLine("Процесс конвертации не смог получить доступ к файлу");
                Logger.writeToLog(ex);

                return Utils.toBitmapImage(Resources.defaultPic);
                

            }
            
            return res;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
