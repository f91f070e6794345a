/*
 * Declares IUnknown-based COM interfaces through which the interpreter gets its inputs. A register
 * value carries a name, an id, an index, an integer reading and a floating reading. A block
 * execution array holds entries that each pair an exec type with a pointer-sized parameter. The
 * interpreter reads registers through INCT_BaseReg and both appends and fetches entries through
 * INCT_BlockExecArray.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("35127D7B-BA81-49B2-A5AE-D18098C4D835")]
    public interface INCT_BaseReg
    {
        /// <summary>
        /// Name is the key TRegisterList.RunCommand matches against its own register names.
        /// </summary>
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        int Idx { get; }
        int Int { get; }
        double Flt { get; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A582151F-4623-4054-8B53-4E4799CF915B")]
    public interface INCT_BlockExecArray
    {
        int Add([In] TNCExecObj ExecType, [In] System.IntPtr ExecParam);
        [return: MarshalAs(UnmanagedType.Interface)]
        INCT_BlockExecObject Get([In] int Index);
        [return: MarshalAs(UnmanagedType.Interface)]
        INCT_BlockExecObject Find([In] TNCExecObj ExecType, [In] System.IntPtr ExecParam, [In] int FromIdx, out int Index);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C1F8A31E-C05E-4A7E-AD14-7EB31CFAE356")]
    public interface INCT_BlockExecObject
    {
        TNCExecObj ExecType { get; }
        System.IntPtr ExecParam { get; }
        bool IsOwn { get; }
    }
}
