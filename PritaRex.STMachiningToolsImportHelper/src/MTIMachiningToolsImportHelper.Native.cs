using System;
using System.IO;
using System.Runtime.InteropServices;
using PritaRex.MachinigToolsImportTypes;

namespace PritaRex.STMachiningToolsImportHelper
{
    public static partial class MTIMachiningToolsImportHelper
    {
        /// <summary>
        /// Loads DllName from the given folder once, asks its export for the library object and keeps
        /// both the interface pointer and its runtime wrapper; later calls reuse them.
        /// </summary>
        static void LoadNativeLib(string pathToMachinigToolsImportDll)
        {
            if (fNativeLib != null)
                return;
            IntPtr module = NativeLibLoader.LoadDll(Path.Combine(pathToMachinigToolsImportDll, DllName));
            if (module == IntPtr.Zero)
                return;
            IntPtr proc = NativeLibLoader.GetProcAddress(module, nameof(GetMachiningToolsImportLibPointer));
            if (proc == IntPtr.Zero)
                return;
            var getPointer = (GetMachiningToolsImportLibPointer)Marshal.GetDelegateForFunctionPointer(proc, typeof(GetMachiningToolsImportLibPointer));
            fNativeHandle = getPointer();
            if (fNativeHandle != IntPtr.Zero)
                fNativeLib = (IMTI_MachiningToolsImportLibrary)Marshal.GetObjectForIUnknown(fNativeHandle);
        }
    }
}
