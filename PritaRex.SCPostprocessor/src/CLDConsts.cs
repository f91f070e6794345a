/*
 * Defines the exception raised for postprocessor errors and a table of named integer codes for CLD
 * commands and their parameter words, plus conversions between command types, numeric codes and
 * plane types. Command-type conversion is a plain cast in both directions, while plane codes go
 * through a switch that maps the six plane constants to CLDPlaneType and falls back to XY for
 * anything else.
 */
using System;
using PritaRex.VecMatrLib;

namespace PritaRex.SCPostprocessor
{
    /// <summary>
    /// Carries only a message; no inner exception or extra data is attached.
    /// </summary>
    public class EPostprocessorException : Exception
    {
        public EPostprocessorException(string message) : base(message) { }
    }

    public static class CLDConst
    {
        public const int WCircle = 15000;
        public const int WComment = 1065 ;
        public const int WCoolnt = 1030 ;
        public const int WCutCom = 1007 ;
        public const int WExtendedCycle = 1053 ;
        public const int WCycle = 1054 ;
        public const int WDelay = 1010 ;
        public const int WFedrat = 1009 ;
        public const int WFini = 14000 ;
        public const int WFrom = 5003 ;
        public const int WGoHome = 17 ;
        public const int WInsert = 1046 ;
        public const int WInterpolation = 1047 ;
        public const int WGoTo = 5005 ;
        public const int WLoadTl = 1055 ;
        public const int WOpStop = 2003 ;
        public const int WOrigin = 1027 ;
        public const int WPartNo = 1045 ;
        public const int WPlane = 99 ;
        public const int WPPFun = 1079;
        public const int WPPrint = 1044 ;
        public const int WRapid = 2005;
        public const int WSpindl = 1031 ;
        public const int WStop = 2002 ;
        public const int WSinglePassThread = 1037;
        /// <summary>
        /// WAbsMov has the same value as WGoTo, 5005, so a single switch can use only one of them
        /// as a case label.
        /// </summary>
        public const int WAbsMov = 5005 ;
        public const int WTakeover = 2010;
        public const int WSelWorkpiece = 2011;
        public const int WAxesBrake = 2012;
        public const int WWaitSyncPoint = 2014;
        public const int WSyncAxes = 2016;
        public const int WTLContact = 2017;

        public const int WBore = 82;
        public const int WBrkChp = 288;
        public const int WDrill = 163;
        public const int WFace = 81;
        public const int WBore5 = 209;
        public const int WBore6 = 210;
        public const int WBore7 = 211;
        public const int WBore8 = 212;
        public const int WBore9 = 213;
        public const int WMM = 312;
        public const int WInch = 313;
        public const int WMmpm = 315;
        public const int WMmpr = 316;
        public const int WOn = 71;
        public const int WOff = 72;

        /// <summary>
        /// The six plane codes that PlaneCodeToType recognises; any other value maps to XY there.
        /// </summary>
        public const int WXYPlan = 33;
        public const int WYZPlan = 37;
        public const int WZXPlan = 41;
        public const int WInvXYPlan = 133;
        public const int WInvYZPlan = 137;
        public const int WInvZXPlan = 141;

        public const int WRgt = 24;
        public const int WLeft = 8;

        public const int WStartSub = 50;
        public const int WEndSub = 51;
        public const int WCallSub = 52;
        public const int WEDMConditions = 56;
        public const int WTechInfo = 58;
        public const int WEndTechInfo = 59;

        public const int WLatheFinishing = 400;
        public const int WLatheRoughing = 401;
        public const int WLatheGrooving = 402;
        public const int WLatheThreading = 403;
        public const int WLatheThreadingG92 = 404;

        public const int W5DDrill = 481;
        public const int W5DFace = 482;
        public const int W5DChipRemoving = 483;
        public const int W5DChipBreaking = 473;
        public const int W5DTap = 484;
        public const int W5DBore5 = 485;
        public const int W5DBore6 = 486;
        public const int W5DBore7 = 487;
        public const int W5DBore8 = 488;
        public const int W5DBore9 = 489;
        public const int W5DThreadMill = 490;
        public const int W5DHolePocketing = 491;
        public const int W5DGrooveBoring = 492;

        public const int WProbingCycle = 500;
        public const int WWeldPointCycle = 550;
        public const int WBarFeedingCycle = 600;
        public const int WSubSpindleCycle = 601;

        public const int WMultiGoto = 9010;
        public const int WPhysicGoto = 9013;
        public const int WMultiArc = 9014;
        public const int WEDMMove = 16001;

        public const int WInterpCartesian = 9020;
        public const int WInterpPolar = 9021;
        public const int WInterpCylindrical = 9022;
        public const int WInterpMultiAxis = 9023;


        /// <summary>
        /// Neither direction validates: CodeToCLDCmdType casts any uint, so a code that matches no
        /// named CLDCmdType member yields an unnamed enum value rather than an error.
        /// </summary>
        public static uint CLDCmdTypeToCode(CLDCmdType CmdType) { return (uint)CmdType; }
        public static CLDCmdType CodeToCLDCmdType(uint Code) { return (CLDCmdType)Code; }

        /// <summary>
        /// Maps a plane word code to its plane type, for example 37 (WYZPlan) gives YZ and 141
        /// (WInvZXPlan) gives InvZX; unrecognised codes, including 0 and WPlane, fall back to XY
        /// instead of raising EPostprocessorException.
        /// </summary>
        public static CLDPlaneType PlaneCodeToType(int Code)
        {
            switch (Code)
            {
                case WXYPlan: return CLDPlaneType.XY;
                case WYZPlan: return CLDPlaneType.YZ;
                case WZXPlan: return CLDPlaneType.ZX;
                case WInvXYPlan: return CLDPlaneType.InvXY;
                case WInvYZPlan: return CLDPlaneType.InvYZ;
                case WInvZXPlan: return CLDPlaneType.InvZX;
                default: return CLDPlaneType.XY ;
            }
        }

    }
}
