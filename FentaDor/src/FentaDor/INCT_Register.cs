/*
 * Read-only COM view of one register's description: identifying strings, number-format settings,
 * value availability, its value list and whether it is modal.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("47F76EBC-1A36-4E0E-968D-488C15BC012D")]
    [ComImport]
    public interface INCT_Register
    {
        /// <summary>
        /// Each string getter returns a BSTR, which the interop marshaller converts to a .NET
        /// string.
        /// </summary>
        string Addr { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Comment { [return: MarshalAs(UnmanagedType.BStr)] get; }

        TNCSign Sign { get; }

        TNCPoint Point { get; }

        int BeforePoint { get; }

        int AfterPoint { get; }

        bool LeadingZeros { get; }

        bool TrailingZeroes { get; }

        TNCValueAvailType ValueAvail { get; }

        /// <summary>
        /// Values is a separate COM object, read by index below its Count.
        /// </summary>
        INCT_RegisterValues Values { [return: MarshalAs(UnmanagedType.Interface)] get; }

        bool Modal { get; }
    }
}
