using System.Globalization;
using LicenseManagerLocalizer.Properties;

namespace LicenseManagerLocalizer
{
    public static class Localization
    {
        public static void SetLocalizationCulture(CultureInfo culture)
        {
            Strings.Culture = culture;
        }

        /// <summary>
        /// The text of the string resource with this name; a text that names no resource (a
        /// message already in words) comes back as it is.
        /// </summary>
        public static string GetLocalizedString(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            return Strings.ResourceManager.GetString(name, Strings.Culture) ?? name;
        }
    }
}
