using System.Globalization;
using ValvoNiaLocalization.Properties;

namespace ValvoNiaLocalization
{
    public static class Localization
    {
        /// <summary>
        /// Makes the strings of this assembly follow the given culture.
        /// </summary>
        public static void SetLocalizationCulture(CultureInfo culture)
        {
            Strings.Culture = culture;
        }
    }
}
