/*
 * Tells whether a product GUID is registered with Windows Installer by turning it into the packed
 * form used for subkey names under HKEY_CLASSES_ROOT\Installer\Products and trying to open that
 * subkey. Packing strips braces and hyphens, reverses the first three groups character by
 * character and swaps neighbouring characters in the last two. Any failure along the way is logged
 * and reported as not installed.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using GalnoRex.Model.Logger;
using GalnoRex.Model;

namespace GalnoRex.Helpers
{
    public class MsiGUIDChecker
    {

        public static string Reverse(string s)
        {
            char[] charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Swaps each adjacent pair, so 9ABC becomes A9CB. An odd length throws FormatException,
        /// which IsModuleInstalled turns into false.
        /// </summary>
        private static string SwapPairs(string src)
        {
            if (src.Length % 2 == 0)
            {
                string result = "";
                for (int i = 0; i < src.Length - 1; i += 2)
                {
                    result += src[i + 1];
                    result += src[i];
                }
                return result;
            }
            else
            {
                throw new FormatException("Not even count of characters");
            }
        }
        /// <summary>
        /// {12345678-1234-5678-...}  -> 87654321432187650000876500000000
        /// </summary>
        private static string ObfuscateGuidLikeMicrosoft(string source)
        {
            string s = source.Replace("{", "").Replace("}", "").Trim();
            string[] ar = s.Split('-');
            // Exactly five hyphen-separated groups are required. Group lengths are not checked
            // beyond the even length SwapPairs needs.
            if(ar.Length == 5)
            {
                ar[0] = Reverse(ar[0]);
                ar[1] = Reverse(ar[1]);
                ar[2] = Reverse(ar[2]);
                ar[3] = SwapPairs(ar[3]);
                ar[4] = SwapPairs(ar[4]);
                return ar[0] + ar[1] + ar[2] + ar[3] + ar[4];
            }
            else
            {
                throw new FormatException("Invalid Guid");
            }
        }
        public static bool IsModuleInstalled(string Guid)
        {
            try
            {
                FileLogger.writeLog(PublicConstants.logFn, "IsModuleInstalled:" + Guid);
                bool Result = false;
                string obfuscatedGuid = ObfuscateGuidLikeMicrosoft(Guid);
                FileLogger.writeLog(PublicConstants.logFn, "obfuscatedGuid=" + obfuscatedGuid);
                RegistryKey MSIRegKeyProducts = Registry.ClassesRoot.OpenSubKey("Installer\\Products", false);
                try
                {

                    // OpenSubKey returns null when the product key is absent. product.Close() then
                    // throws and the outer catch returns false, so true reaches the caller only
                    // when the key opened.
                    RegistryKey product = MSIRegKeyProducts.OpenSubKey(obfuscatedGuid);
                    Result = true;
                    product.Close();
                }
                finally
                {
                    MSIRegKeyProducts.Close();
                }
                return Result;
            }
            catch (Exception ex)
            {
                FileLogger.writeLog(PublicConstants.logFn, "Exception: " + ex.Message);
                return false;
            }
        }
    }

}
