using System.Runtime.InteropServices;

namespace LorraVik
{
    // DornezoLM.dll's string interface, as SCStatistic declares it. It is a type-equivalent
    // (TypeIdentifier) interop type, which each assembly that calls the DLL declares for itself.
    [Guid("E73C3F48-2C0F-476B-8A6A-B55A98CA4963")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    [TypeIdentifier]
    public interface IST_GETSTRING
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetString();
    }
}
