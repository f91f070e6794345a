using System.Runtime.InteropServices;
namespace PritaRex.STMachiningToolsImportHelper
{
    //  delegate signature for Finalization function (INTERNAL USE ONLY)
    public delegate void FinalizeMachiningToolsImportLib();

    //  delegate signature for function uses to obtain object IMachiningToolsImportLibrary pointer  (INTERNAL USE ONLY)
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate System.IntPtr GetMachiningToolsImportLibPointer();
}
