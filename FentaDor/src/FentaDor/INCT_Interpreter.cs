/*
 * Declares the COM contract a host uses to drive an interpreter. It derives from IUnknown only, so
 * the method order below is the vtable order and must match the host's layout. Strings cross the
 * boundary as BSTRs.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// COM interface the host drives: GetIdentifier, GetRegisters, SetInterface, Initialize, then per
    /// block BeforeInterprete, Interprete for each execution entry, AfterInterprete.
    /// </summary>
    [ComImport]
    [Guid("3692B7BE-D814-40C3-AA71-DEAB06028410")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INCT_Interpreter
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIdentifier();

        [return: MarshalAs(UnmanagedType.Interface)]
        INCT_RegisterList GetRegisters();

        /// <summary>
        /// Intf arrives as a bare IUnknown, so any typed interface has to be obtained by casting
        /// it.
        /// </summary>
        void SetInterface([In][MarshalAs(UnmanagedType.IUnknown)] object Intf);

        void Initialize();

        void NextOperation();

        void TransLine([In][MarshalAs(UnmanagedType.BStr)] string CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine);

        bool DefineRegister([In][MarshalAs(UnmanagedType.BStr)] string Addr, out int Index);

        void BeforeInterprete();

        void Interprete([In] int ExecNum);

        void AfterInterprete();

        bool EndOfProgram();
    }
}
