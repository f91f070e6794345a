/*
 * COM list of double values belonging to a register, read by index, with Count giving their
 * number.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FentaDor
{
    [Guid("8353FFC7-C4AB-4C46-AE86-605A56AAC1BE")]
    [ComImport]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface INCT_RegisterValues
    {
        /// <summary>
        /// IndexerName makes this indexer's property Value instead of the default Item.
        /// </summary>
        [IndexerName("Value")]
        double this[[In] int Index] { get; }

        int Count { get; }
    }
}
