using System.IO;
using System.Text.RegularExpressions;

namespace LicenseManagerLib.Controller.Helpers
{
    public static class DornezoHelper
    {
        /// <summary>
        /// The release number a licence file is named for: the first number in its file name,
        /// or "" when the name has none.
        /// </summary>
        public static string RealiseNumber(string fileName)
        {
            Match match = Regex.Match(Path.GetFileNameWithoutExtension(fileName ?? ""), @"\d+");
            return match.Success ? match.Value : "";
        }
    }
}
