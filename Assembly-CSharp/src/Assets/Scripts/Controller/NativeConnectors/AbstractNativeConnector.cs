using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Assets.Scripts.Controller.NativeConnectors
{
    /// <summary>
    /// kernel32 and user32 calls: loading a native library and binding its exports, and bringing the application window
    /// to the front or maximising it.
    /// </summary>
    public static class AbstractNativeConnector
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibraryW(string path);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
        private static extern bool FreeLibraryNative(IntPtr handle);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr handle, string name);

        [DllImport("kernel32.dll", EntryPoint = "GetLastError")]
        private static extern uint GetLastErrorNative();

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private const int SW_MAXIMIZE = 3;

        /// <summary>
        /// Returns the module handle, or IntPtr.Zero when the library cannot be loaded.
        /// </summary>
        public static IntPtr LoadLibrary(string path)
        {
            try
            {
                return LoadLibraryW(path);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        public static bool FreeLibrary(IntPtr handle) => handle != IntPtr.Zero && FreeLibraryNative(handle);

        /// <summary>
        /// Binds an export to a delegate; null when the export is missing.
        /// </summary>
        public static T GetFuncDelegate<T>(IntPtr handle, string name) where T : class
        {
            IntPtr proc = handle == IntPtr.Zero ? IntPtr.Zero : GetProcAddress(handle, name);
            return proc == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(proc, typeof(T)) as T;
        }

        public static uint GetLastError()
        {
            try
            {
                return GetLastErrorNative();
            }
            catch (DllNotFoundException)
            {
                return (uint)Marshal.GetLastWin32Error();
            }
        }

        /// <summary>
        /// False where user32 is absent (not Windows): there is no window to bring forward.
        /// </summary>
        public static bool SetForegroundMainWindow()
        {
            try { return SetForegroundWindow(Process.GetCurrentProcess().MainWindowHandle); }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) { return false; }
        }

        public static bool MaximizeUnityWindow()
        {
            try { return ShowWindow(Process.GetCurrentProcess().MainWindowHandle, SW_MAXIMIZE); }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) { return false; }
        }
    }
}
