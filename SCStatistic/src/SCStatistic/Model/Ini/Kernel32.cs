/*
 * Win32 imports for INI-style profile files. The read copies a value into a caller-supplied char
 * buffer of length nSize and returns the count of characters copied.
 */
using System.Runtime.InteropServices;

namespace SCStatistic.Model.Ini
{
    public static class Kernel32
    {
        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, [System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] char[] lpReturnString, int nSize, string lpFilename);

        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
    }
}
