/*
 * Declares stdcall P/Invoke entry points into the native cldimport library. A shell handle from
 * InitNewInpCLDShell is passed to BeginReadTelbeRaProject and later released by
 * FinalizeInpCLDShell, and the project handle that BeginReadTelbeRaProject returns is closed by
 * EndReadTelbeRaProject.
 */
using System.Runtime.InteropServices;

namespace PritaRex.InpCore
{
    internal static class CLDImport
    {
        [DllImport("..\\Bin64\\cldimport.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr InitNewInpCLDShell();

        [DllImport("..\\Bin64\\cldimport.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void FinalizeInpCLDShell(IntPtr ShellPtr);

        [DllImport("..\\Bin64\\cldimport.dll",
            CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr BeginReadTelbeRaProject(
            IntPtr ShellPtr,
            [MarshalAs(UnmanagedType.BStr)] String ProjectFileName);

        /// <summary>
        /// Ends a project read started by BeginReadTelbeRaProject, using the pointer it
        /// returned.
        /// </summary>
        [DllImport("..\\Bin64\\cldimport.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern void EndReadTelbeRaProject(IntPtr ProjectPtr);
    }
}
