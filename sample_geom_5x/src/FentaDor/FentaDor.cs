/*
 * Shared enums, a point struct and COM interfaces that link the interpreter to its host. The
 * register descriptors use TNCSign, TNCPoint and TNCValueAvailType. INCT_BlockExecArray and
 * INCT_BlockExecObject form the execution queue, and INCT_BaseReg supplies each parsed register's
 * value. INCT_GeomCLData is the output sink for feeds, planes, linear, 5-axis and arc moves. Every
 * enum starts at 1, and later members count up from there.
 */
using System;
using System.Runtime.InteropServices;

namespace FentaDor
{
   public enum TNCSign
   {
      sgnNoSign = 1,
      sgnMinus,
      sgnPlus
   }

   public enum TNCPoint
   {
      pntNoPoint = 1,
      pntPoint,
      pntAlwaysPoint
   }
   public enum TNCValueAvailType
   {
      vatValue = 1,
      vatLinkedValue,
      vatOnlyAddr,
      vatNoAddr
   }
   public enum TNCFeedType
   {
      ffRapid = 1,
      ffWorking,
      ffMaximum
   }
   /// <summary>
   /// The numeric order matters: TInterpreter.GetLastPlane accepts only the range ptXY (1) to ptZX
   /// (2).
   /// </summary>
   public enum TNCPlaneType
   {
      ptXY = 1,
      ptZX,
      ptYZ,
      ptXZ,
      ptYX,
      ptZY
   }
   public enum TNCExecObj
   {
      exReg = 1,
      exBlk,
      exExit,
      exLLBrk,
      exObj
   }
   /// <summary>
   /// Sequential layout keeps X, Y and Z as three consecutive doubles when the struct is passed by
   /// value to the COM methods.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct TNC3DPoint
   {
       public double X;
       public double Y;
       public double Z;
   }

    [ComImport, 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
    Guid("35127D7B-BA81-49B2-A5AE-D18098C4D835")]
   public interface INCT_BaseReg
   {
       string Name { [return: MarshalAs(UnmanagedType.BStr)]get; }
       int    Int { get; }
       double Flt { get; }
   }

    [ComImport, 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
    Guid("A582151F-4623-4054-8B53-4E4799CF915B")]
    public interface INCT_BlockExecArray
    {
        /// <summary>
        /// ExecParam is either a register index or a delayed-command code. TInterpreter.Interprete
        /// tells them apart by ExecType and reads them back with ToInt32.
        /// </summary>
        int Add([In]TNCExecObj ExecType, [In]IntPtr ExecParam);
        [return:MarshalAs(UnmanagedType.Interface)]INCT_BlockExecObject Get([In]int Index);
    }
    [ComImport, 
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
    Guid("C1F8A31E-C05E-4A7E-AD14-7EB31CFAE356")]
    public interface INCT_BlockExecObject
    {
        TNCExecObj ExecType { get;}
        IntPtr ExecParam { get;}
    }
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), 
    Guid("86013BD3-829B-474D-ACF5-DA3FFEC77302")]
   public interface INCT_GeomCLData
   {
       void OutStandardFeed([In] TNCFeedType Feed);

       /// <summary>
       /// TInterpreter passes Feedrate and its IsMPM flag here.
       /// </summary>
       void OutFeed([In] TNCFeedType Feed, [In] double Value, [In] bool mpm);

       void SetCurrentPlane([In] TNCPlaneType Plane);

       void CutTo3d([In]TNC3DPoint P);

       void CutTo5d([In]TNC3DPoint P, [In]TNC3DPoint N);

       /// <summary>
       /// TInterpreter.CmdMove makes R negative for clockwise arcs, and sets CanBeFull only when
       /// the centre comes from I, J, K.
       /// </summary>
       void ArcTo2d([In]TNC3DPoint Pe, [In]TNC3DPoint Pc, [In]TNCPlaneType Plane, [In]double R, [In]bool CanBeFull);

       /// <summary>
       /// Returns the position and the tool direction through out parameters; TInterpreter reads
       /// them only after WasMovement returns true.
       /// </summary>
       void GetLastPosition(out TNC3DPoint P, out TNC3DPoint N);

       bool WasMovement();
   }
}
