using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// The machine's axes: GetAxisIndex gives the machine index of a named axis ("X", "A", ...),
    /// or -1 when the machine has no such axis.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5D0E1A3C-7B2F-4C8E-9A61-3F4B8C2D7E10")]
    public interface INCT_Equipment
    {
        int GetAxisIndex([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
