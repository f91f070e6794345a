/*
 * Thin wrapper over the Windows kernel32 LoadLibrary call for loading a native DLL by path, with
 * an overload that also reports the Windows error code when loading fails.
 */
using System.Runtime.InteropServices;

namespace PritaRex.STMachiningToolsImportHelper
{
    public static class NativeLibLoader
    {
        #region SYSTEM IMPORT FUNCTIONS

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true, CharSet = CharSet.Auto)]
        static extern System.IntPtr LoadLibrary(string libname);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool FreeLibrary(System.IntPtr hModule);

        /// <summary>
        /// GetProcAddress takes ANSI export names, hence CharSet.Ansi rather than Auto.
        /// </summary>
        [DllImport("kernel32.dll",  EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi)]
        internal static extern System.IntPtr GetProcAddress(System.IntPtr hModule, string lpProcName);

        #endregion

        static public System.IntPtr LoadDll(string libName)
        {
            return LoadLibrary(libName);
        }
            
        /// <summary>
        /// errorCode stays 0 on success; on failure the returned handle is IntPtr.Zero.
        /// </summary>
        static public System.IntPtr LoadDll(string libName, out int errorCode)
        {
            errorCode = 0;
            System.IntPtr hModule = LoadLibrary(libName);
            if (hModule == System.IntPtr.Zero)
            {
                // GetLastWin32Error works here because LoadLibrary is declared with SetLastError =
                // true, and it is read right after the call.
                errorCode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            }
            return hModule;
        }
    }
}
