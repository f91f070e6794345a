// Culture switch of the localization assembly that ObmeMex names (ObmeMexLocalization):
// App.SetCulture calls it after reading /lcid=.
using System.Globalization;

namespace ObmeMexLocalization
{
    public static class Localization
    {
        public static void SetLocalizationCulture(CultureInfo culture)
        {
            Properties.Strings.Culture = culture;
        }
    }
}
