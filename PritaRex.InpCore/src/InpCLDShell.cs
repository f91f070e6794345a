/*
 * Declares byte-packed fragment structures, a delegate that yields an IInpCLDShell, and a
 * file-and-command index pair named as a breakpoint.
 */
using PritaRex.STInpCLDataInterface;
using System.Runtime.InteropServices;

namespace PritaRex.InpCore
{

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TNCFileFragmentData
    {
        public byte CLDProject;
        public short CLDFile;
        public int CLDCommand;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TNCFileFragment
    {
        /// <summary>
        /// With Pack = 1 the layout has no padding: the data part is 1+2+4 = 7 bytes and the whole
        /// fragment is 4+4+8+2+7 = 25 bytes. The static Empty field takes no space in instances.
        /// </summary>
        public UInt32 PrevFragment;
        public UInt32 NextFragment;
        public Int64  StartPos;
        public UInt16 Length;
        public TNCFileFragmentData Data;
        public static TNCFileFragment Empty;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct TFragmentModification
    {
        public UInt32 Fragment;
        public Int64 Time;
    }

    internal delegate IInpCLDShell TGetInpCLDShell();

    internal struct CLDataBreakpoint
    {
        public int cldFile;
        public int cldCommand;
    }

}
