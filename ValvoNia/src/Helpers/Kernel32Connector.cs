/*
 * Turns a numeric locale ID given as text into a .NET CultureInfo. It asks the Windows kernel32
 * locale API for a name string, then matches that string against the native names of all known
 * cultures.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace ValvoNia.Helpers
{
    public class Kernel32Connector
    {
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetLocaleInfo(int LCID, int LCType, StringBuilder buffer, int buflen);

        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(
            string PathName,
            StringBuilder VolumeNameBuffer,
            UInt32 VolumeNameSize,
            ref UInt32 VolumeSerialNumber,
            ref UInt32 MaximumComponentLength,
            ref UInt32 FileSystemFlags,
            StringBuilder FileSystemNameBuffer,
            UInt32 FileSystemNameSize
        );

        /// <summary>
        /// Returns null when the text is not an integer or when GetLocaleInfo returns 0. Otherwise
        /// it returns the first culture whose NativeName equals the returned string exactly, or
        /// null if none matches.
        /// </summary>
        public static CultureInfo GetCultureByLCID(string lcidString)
        {
            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);

            var buffer = new StringBuilder(256);
            int lcid;
            if (!int.TryParse(lcidString, out lcid))
                return null;

            var res = GetLocaleInfo(lcid, 0x00000004, buffer, buffer.Capacity);
            if (res == 0)
                return null;

            return cultures.FirstOrDefault(c => c.NativeName == buffer.ToString());
        }
    }
}
