/*
 * Read-only COM collection of INCT_Register objects, fetched by Index together with Count.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    [Guid("B678A0BB-EF18-4EA2-A52F-55DD4C938136")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport]
    public interface INCT_RegisterList
    {
        INCT_Register this[[In] int Index] { [return: MarshalAs(UnmanagedType.Interface)] get; }

        int Count { get; }
    }
}
