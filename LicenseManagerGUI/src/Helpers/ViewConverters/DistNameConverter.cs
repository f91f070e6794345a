using LicenseManagerLib.Model.Common;

namespace LicenseManagerGUI.Helpers.ViewConverters
{
    public static class DistNameConverter
    {
        /// <summary>The reserved name "%s" in a text, put in place of the CAM program's name.</summary>
        public const string RESERVED_NAME = "%s";

        public static string ConvertReservedName(string text)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            return text.Replace(RESERVED_NAME, PublicConstants.CAM_NAME);
        }
    }
}
