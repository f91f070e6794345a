/*
 * COM interfaces for the two path builders the interpreter obtains from CLD: a linear former
 * addressed by axis index and a circular former addressed by axis type, mode, center and radius.
 * The interpreter calls InitBlock before a block's entries, the Set methods while registers run,
 * and MakeWorkpath when the queued move entry executes.
 */
using System;
using System.Runtime.InteropServices;
using FentaDor;

namespace TallaRex
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("CD7B131A-AE6C-4AC4-A364-99B681945459")]
    public interface INCT_LinearMotionFormer
    {
        void InitBlock();
        void ClearAxesIndexes();
        void InitAxisIndex([In] int Index);
        /// <summary>
        /// Index may be -1 when Axis_ByReg finds no axis for the register name.
        /// </summary>
        void SetAxisValue([In] bool Abs, [In] int Index, [In] double Value);
        void SetGotoMode([In] TNCGotoMode Mode);
        void MakeWorkpath();
        bool ClearGotoMode { get; [param: In] set; }
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("20639CAB-AB07-4D8A-9FBA-522F7DD59FB6")]
    public interface INCT_CircularMotionFormer
    {
        void InitBlock();
        void InitCenterPoint();
        void SetMode([In] TNCCircularMode Mode);
        void SetEndPoint([In] bool Abs, [In] TNCAxisType AxisType, [In] double Value);
        void SetCenterPoint([In] bool Abs, [In] TNCAxisType AxisType, [In] double Value);
        void SetRadius([In] double Value);
        void MakeWorkpath([In] TNCPlaneType LastPlane);
    }
}
