using System;
using System.Collections;

namespace PritaRex.SCPostprocessor
{
    // ----------------------------------------------------------------
    // Codes read from the CLD array of a command. The values the CLD stream holds are the CLDConst
    // codes where one exists; the extended cycle kinds are numbered in their listed order from 1.
    // ----------------------------------------------------------------

    /// <summary> Kind of a CutCom command, CLD[2] </summary>
    public enum CutComOperation
    {
        /// <summary> Length compensation </summary>
        CutComOperation_CompensationByWorkpiece = 9,
        /// <summary> Radius compensation </summary>
        CutComOperation_CompensationBySurface = 23
    }

    /// <summary> Kind of an Interpolation command, CLD[2] </summary>
    public enum TCLDiInterpolationType
    {
        /// <summary>
        /// Bound to CLDConst, so these stay equal to the codes in the CLD stream.
        /// </summary>
        iInterpolationType_Polar = CLDConst.WInterpPolar,
        iInterpolationType_Cylindrical = CLDConst.WInterpCylindrical,
        iInterpolationType_MilMove = CLDConst.WInterpMultiAxis
    }

    /// <summary> Function code of a PPFun command, CLD[1] </summary>
    public enum CLDPPFun
    {
        /// <summary>
        /// StartTechOp equals WTechInfo, the code CLDTechOperation looks for in CLD[1] to find an
        /// operation's tech info.
        /// </summary>
        NCSubStart = CLDConst.WStartSub,
        NCSubEnd = CLDConst.WEndSub,
        NCSubCall = CLDConst.WCallSub,
        StartTechOp = CLDConst.WTechInfo,
        FinishTechOp = CLDConst.WEndTechInfo
    }

    /// <summary> Kind of an extended cycle, CLD[2] </summary>
    public enum TCLDExtCycleUniversalType
    {
        /// <summary>
        /// Values run on from 1 with no gaps: Finishing is 2, Drilling 6, Releasing 22. Inserting
        /// or reordering a member changes every later code and misreads cycles from the stream. 0
        /// matches no member.
        /// </summary>
        ExtCycleUniversal_Rough = 1,
        ExtCycleUniversal_Finishing,
        ExtCycleUniversal_RoughDig,
        ExtCycleUniversal_FinishingDig,
        ExtCycleUniversal_Grooving,
        ExtCycleUniversal_Drilling,
        ExtCycleUniversal_HighSpeedDrilling,
        ExtCycleUniversal_Reaming,
        ExtCycleUniversal_AlternatingTapping,
        ExtCycleUniversal_Tapping_1,
        ExtCycleUniversal_Tapping_2,
        ExtCycleUniversal_ThreadMilling,
        ExtCycleUniversal_PeckDrilling,
        ExtCycleUniversal_PeckDrillingIncreasingStep,
        ExtCycleUniversal_BreakChip,
        ExtCycleUniversal_Reboring,
        ExtCycleUniversal_FullRoundThreadMilling,
        ExtCycleUniversal_Mirroring5x,
        ExtCycleUniversal_Probing,
        ExtCycleUniversal_Welding,
        ExtCycleUniversal_PickingUp,
        ExtCycleUniversal_Releasing
    }

    /// <summary> Command that moves the tool </summary>
    public interface ICLDMotionCommand : ICLDCommand
    {
        /// <summary> End point of the movement </summary>
        TInp3DPoint EP { get; }
    }

    /// <summary> Command that sets the speed of the following movements (Feedrate, Rapid) </summary>
    public interface ICLDMoveVelocityCommand : ICLDCommand { }
    /// <summary>
    /// Marker interfaces with no members. Callers tell commands apart by testing for the interface
    /// type, as CLDTechOperation does with ICLDSpindleCommand and ICLDOriginCommand.
    /// </summary>
    public interface ICLDFeedrateCommand : ICLDMoveVelocityCommand { }
    public interface ICLDRapidCommand : ICLDMoveVelocityCommand { }

    public interface ICLDGotoCommand : ICLDMotionCommand { }
    public interface ICLDFromCommand : ICLDMotionCommand { }
    public interface ICLDGoHomeCommand : ICLDMotionCommand { }
    public interface ICLDMultiGotoCommand : ICLDMotionCommand { }
    public interface ICLDPhysicGotoCommand : ICLDMotionCommand { }

    public interface ICLDFiniCommand : ICLDCommand { }
    public interface ICLDPartNoCommand : ICLDCommand { }
    public interface ICLDPlaneCommand : ICLDCommand { }
    public interface ICLDPowerCommand : ICLDCommand { }
    public interface ICLDOpStopCommand : ICLDCommand { }
    public interface ICLDStopCommand : ICLDCommand { }

    public interface ICLDPrintCommand : ICLDCommand
    {
        string Text { get; }
    }

    public interface ICLDSelWorkpieceCommand : ICLDCommand
    {
        string ConnectorID { get; }
    }

    public interface ICLDTakeoverCommand : ICLDCommand
    {
        string TargetConnectorID { get; }
    }

    public interface ICLDSinglePassThreadCommand : ICLDCommand
    {
        CLDThreadOrient Orientation { get; }
        bool IsODThread { get; }
        bool IsIDThread { get; }
        bool IsFaceThread { get; }
        CLDThreadUnits Units { get; }
        bool StepIsDistance { get; }
        bool StepIsTPU { get; }
        double Step { get; }
        double StartAngle { get; }
    }

    public interface ICLDSpindleCommand : ICLDCommand
    {
        string SpindleID { get; }
        CLDSpindleAction Action { get; }
        /// <summary>
        /// CLDTechOperation.SpindleCommand tests this to choose the first spindle-on command.
        /// </summary>
        bool IsOn { get; }
        bool IsOff { get; }
        bool IsOrient { get; }
        CLDSpindleSpeedMode SpeedMode { get; }
        bool IsRPM { get; }
        bool IsCSS { get; }
        CLDRotationDir RotationDir { get; }
        bool IsClockwiseDir { get; }
        double RPMValue { get; }
        double CSSValue { get; }
        int GearRange { get; }
    }

    public interface ICLDStructureCommand : ICLDCommand
    {
        bool IsOpen { get; }
        bool IsClose { get; }
        string NodeType { get; }
        string Comment { get; }
    }

    public interface ICLDSyncAxesCommand : ICLDCommand
    {
        bool IsOn { get; }
        bool IsOff { get; }
        string FirstAxisID { get; }
        string SecondAxisID { get; }
    }

    public interface ICLDSyncWaitCommand : ICLDCommand
    {
        int PointIndex { get; }
        string PointID { get; }
    }

    public interface ICLDTLContactCommand : ICLDCommand
    {
        bool IsOn { get; }
        bool IsOff { get; }
        TInp3DPoint ContactNormal { get; }
    }

    /// <summary>
    /// Derives from ICLDMotionCommand, so an origin command also carries EP. CLDTechOperation tells
    /// workpiece and local origins apart through IsWorkpieceCS and IsLocalCS.
    /// </summary>
    public interface ICLDOriginCommand : ICLDMotionCommand
    {
        CLDOriginType OriginType { get; }
        bool IsWorkpieceCS { get; }
        bool IsLocalCS { get; }
        bool IsOn { get; }
        bool IsOff { get; }
        double CSNumber { get; }
        TInpLocation MCS { get; }
        TInpLocation WCS { get; }
        TInpQuaternion QMCS { get; }
        TInpQuaternion QWCS { get; }
        TInpComplexRotationConvention Convention { get; }
        bool IsSpatial { get; }
        CLDOriginPositionMode PositioningMode { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Technology info carried by a PPFun command </summary>
    // ----------------------------------------------------------------
    public interface IPPFunTechInfo
    {
        bool Enabled { get; }
        IPPFunTechInfoTool Tool { get; }
        IPPFunTechInfoWorkpiece Workpiece { get; }
    }

    public interface IPPFunTechInfoTool
    {
        int Number { get; }
        int ConnectorIndex { get; }
        string RevolverID { get; }
    }

    public interface IPPFunTechInfoWorkpiece
    {
        string ConnectorID { get; }
    }

    public interface ICLDPPFunCommand : ICLDCommand
    {
        /// <summary> Function code, CLD[1] (see CLDPPFun) </summary>
        int SubCode { get; }
        /// <summary>
        /// CLDTechOperation reads Enabled and the tool and workpiece holder IDs by path strings on
        /// the command, not through this object.
        /// </summary>
        IPPFunTechInfo TechInfo { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Axes of a multi-axis position </summary>
    // ----------------------------------------------------------------
    public interface ICLDMultiMotionAxesIndexer
    {
        /// <summary>
        /// Lookup by position or by axis ID.
        /// </summary>
        CLDMultiMotionAxis this[int Index] { get; }
        CLDMultiMotionAxis this[string ID] { get; }
        CLDMultiMotionAxis X { get; }
        CLDMultiMotionAxis Y { get; }
        CLDMultiMotionAxis Z { get; }
        CLDMultiMotionAxis A { get; }
        CLDMultiMotionAxis B { get; }
        CLDMultiMotionAxis C { get; }
        CLDMultiMotionAxis C1 { get; }
        CLDMultiMotionAxis C2 { get; }
        CLDMultiMotionAxis A1 { get; }
        CLDMultiMotionAxis A2 { get; }
        CLDMultiMotionAxis A3 { get; }
        CLDMultiMotionAxis A4 { get; }
        CLDMultiMotionAxis A5 { get; }
        CLDMultiMotionAxis A6 { get; }
        CLDMultiMotionAxis E1 { get; }
        CLDMultiMotionAxis E2 { get; }
        CLDMultiMotionAxis E3 { get; }
    }

    /// <summary> Flat array of the axes of a multi-axis position </summary>
    public interface ICLDMultiAxisArray
    {
        int AxesCount { get; }
        ICLDMultiMotionAxesIndexer Axis { get; }
    }

    /// <summary> Middle or end point of a multi-axis arc </summary>
    public interface ICLDMultiArcPoint : ICLDMultiAxisArray
    {
        TInp3DPoint P { get; }
        TInpRotation N { get; }
        BitArray MSFlags { get; }
        IEnumerable Axes { get; }
        bool HasAxis(string ID);
    }

    public interface ICLDMultiArcCommand : ICLDMotionCommand
    {
        ICLDMultiArcPoint EndP { get; }
        ICLDMultiArcPoint MidP { get; }
        double Time { get; }
        TInp5DPoint Center { get; }
        double R { get; }
        double Ang { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Tool geometry of a LoadTool command </summary>
    // ----------------------------------------------------------------
    public interface IToolGeometry
    {
        double D { get; }
        double R { get; }
        double Rc { get; }
        double L { get; }
        double P { get; }
        double A { get; }
        double H { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Coded parameters of a command (extended cycle), read by index or by code </summary>
    // ----------------------------------------------------------------
    public interface ICodeParametersOfCLDCommand
    {
        /// <summary>
        /// ParamType, Code and the As* methods take a position below ParamCount. The Flt, Int, Bol
        /// and Str indexers take a parameter code instead, and IndexOfCode converts a code to its
        /// position.
        /// </summary>
        int ParamCount { get; }
        CodeParamType ParamType(int paramIndex);
        int Code(int paramIndex);
        int IndexOfCode(int paramCode);
        int AsInteger(int paramIndex);
        double AsFloat(int paramIndex);
        bool AsBoolean(int paramIndex);
        string AsString(int paramIndex);
        ICodeParametersOfCLDCommandFloatIndexer Flt { get; }
        ICodeParametersOfCLDCommandIntegerIndexer Int { get; }
        ICodeParametersOfCLDCommandBooleanIndexer Bol { get; }
        ICodeParametersOfCLDCommandStringIndexer Str { get; }
    }

    /// <summary>
    /// Keyed by parameter code, not by position.
    /// </summary>
    public interface ICodeParametersOfCLDCommandFloatIndexer { double this[int paramCode] { get; } }
    public interface ICodeParametersOfCLDCommandIntegerIndexer { int this[int paramCode] { get; } }
    public interface ICodeParametersOfCLDCommandBooleanIndexer { bool this[int paramCode] { get; } }
    public interface ICodeParametersOfCLDCommandStringIndexer { string this[int paramCode] { get; } }
}
