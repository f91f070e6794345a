/*
 * COM interface exposing INCT_BaseReg objects by numeric index, with BR_Count bounding it, or by
 * name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FentaDor
{
    [Guid("E0088BD3-57DE-4163-8301-CA635434BE91")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INCT_SysState
    {
        [IndexerName("BR_ByIndex")]
        INCT_BaseReg this[[In] int Index] { [return: MarshalAs(UnmanagedType.Interface)] get; }

        int BR_Count { get; }

        /// <summary>
        /// All indexers in a C# type must share one IndexerName, so the by-name lookup is written
        /// as a SpecialName get_ method.
        /// </summary>
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        INCT_BaseReg get_BR_ByName([In][MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
