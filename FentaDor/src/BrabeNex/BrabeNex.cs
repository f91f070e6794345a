/*
 * Declares the COM interfaces through which a plug-in configures the host's NC text analyzer:
 * syntax flags for register words, plus collections of comment delimiters, bracket pairs and quote
 * characters. Callers open an update with BeginUpdate, set the flags and add delimiters through
 * the Comments, Brackets and Quotes objects, then close it with EndUpdate.
 */
using System;
using System.Runtime.InteropServices;

namespace BrabeNex
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2F78C910-8676-492D-9AA3-C462F9E31FE4")]
    public interface INCT_Analyzer
    {
        void BeginUpdate();
        /// <summary>
        /// Pairs with BeginUpdate. The interpreter calls it from a finally block, so the update is
        /// closed even if a setter or Add call throws.
        /// </summary>
        void EndUpdate();
        /// <summary>
        /// Each of these options is set between BeginUpdate and EndUpdate.
        /// </summary>
        bool CanUseEqualToAssignRegister { get; [param: In] set; }
        bool RegistersContainSpaces { get; [param: In] set; }
        bool RegistersCanEndWithPlusOrMinus { get; [param: In] set; }
        bool RegistersCanEndWithNumber { get; [param: In] set; }
        bool LineBeginWithNumber { get; [param: In] set; }
        INCT_Comments Comments { [return: MarshalAs(UnmanagedType.Interface)] get; }
        INCT_Brackets Brackets { [return: MarshalAs(UnmanagedType.Interface)] get; }
        INCT_Quotes Quotes { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7605AF43-02D5-412C-BAA8-4B5D2FA94477")]
    public interface INCT_Comments
    {
        /// <summary>
        /// An empty Close string makes a comment that runs to end of line.
        /// </summary>
        int Add(
            [In][MarshalAs(UnmanagedType.BStr)] string Open,
            [In][MarshalAs(UnmanagedType.BStr)] string Close);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("305C3E43-CC2B-4729-889D-14102E9A3A4E")]
    public interface INCT_Brackets
    {
        /// <summary>
        /// Takes UTF-16 character codes, not strings.
        /// </summary>
        int Add([In] ushort Open, [In] ushort Close);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3AAF718D-903E-41AC-A82A-90E7D00A00F7")]
    public interface INCT_Quotes
    {
        /// <summary>
        /// Takes a single character code, as Brackets.Add does, rather than a string.
        /// </summary>
        int Add([In] ushort Sym);
    }
}
