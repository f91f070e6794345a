/*
 * Turns a stream of parsed NC registers into calls on the host's CL data sink. SetInterface must
 * first supply the services: Analyzer for Initialize, and BEA, SS and CLR for the interpretation
 * calls. For each register, Interprete calls TRegisterList.RunCommand, which runs a Cmd* handler.
 * The handlers update modal state (plane, absolute or incremental mode, motion type, feed) and the
 * target Point, Normal and Center. They also queue at most one delayed move per pass, until
 * BeforeInterprete clears DelayedCmdMove. When that delayed object runs, CmdMove compares the
 * target with the start captured in BeforeInterprete and emits a linear, 5-axis or arc move.
 */
using System;
using System.Collections.Generic;
using FentaDor;
using BrabeNex;

namespace sample_geom_5x
{
    public class TInterpreter : MarshalByRefObject, FentaDor.INCT_Interpreter
    {
        /// <summary>
        /// Execution queue: Interprete reads entries by index, and AddDelayedCmd appends the move
        /// command to it.
        /// </summary>
        INCT_BlockExecArray BEA;
        /// <summary>
        /// Indexed with the register index carried in an exReg entry, it returns that register's
        /// name and value.
        /// </summary>
        INCT_SysState       SS;
        INCT_Equipment      EQ;
        INCT_GeomCLData     CLR;
        INCT_Analyzer       Analyzer;

        /// <summary>
        /// Set by the INTERP register, whose values are 0 to 3: 0 and 1 give linear, 2 clockwise, 3
        /// counterclockwise.
        /// </summary>
        enum TMotionType { mtLinear, mtCircularCW, mtCircularCCW };
        /// <summary>
        /// rmNone holds only until the first rapid or working feed is output; after that it
        /// switches between rmRapid and rmWorking.
        /// </summary>
        enum TRapidMove { rmNone, rmRapid, rmWorking };

        TRegisterList Registers;
        bool          AbsDimMode;

        TNCPlaneType  LastPlane;

        TRapidMove    RapidMove;
        TMotionType   MotionType;
        /// <summary>
        /// Set when linear or arc motion is chosen while not in working mode. CmdFeedrate and a
        /// switch to rapid clear it. CmdMove outputs the working feed whenever it is set but does
        /// not clear it.
        /// </summary>
        bool          NeedWorkingFeedSet;
        double        Feedrate;
        bool          IsMPM;

        /// <summary>
        /// CurPoint and CurNormal hold the start of the current block, and Point and Normal its
        /// target. Center holds the arc centre; each pass starts it at the old Point, so I, J, K
        /// act as offsets from there.
        /// </summary>
        double[] CurPoint;
        double[] CurNormal;
        double[] Point;
        double[] Center;
        double[] Normal;
        /// <summary>
        /// Taken from the R register, or derived in CmdMove; it is negative when passed to ArcTo2d
        /// for clockwise arcs.
        /// </summary>
        double   Radius;
        bool     ByIJK;
        /// <summary>
        /// Set by the COORDSYS register until the next BeforeInterprete. While set, axis,
        /// direction, centre and radius registers are ignored, and CmdMove returns early.
        /// </summary>
        bool     CoordSys;

        bool     Multax;
        /// <summary>
        /// Indexes 0 to 2 stand for X, Y, Z and 3 to 5 for A3, B3, C3. Only the constructor clears
        /// them, so once an axis has been seen it stays counted.
        /// </summary>
        bool[]   ReceivedAxes;

        /// <summary>
        /// True once a move has been queued in this pass, so that several registers in one block
        /// queue a single move.
        /// </summary>
        bool DelayedCmdMove;

        public TInterpreter()
        {
            Registers = new TRegisterList();
            // IP must be assigned before Fill, because Fill creates delegates bound to IP's
            // handler methods.
            Registers.IP = this;
            Registers.Fill();

            AbsDimMode = true;
            // A start value that no plane register produces, so the first plane command always
            // reaches CLR.SetCurrentPlane.
            LastPlane = TNCPlaneType.ptNone;
            Feedrate = 0;
            IsMPM = true;

            RapidMove = TRapidMove.rmNone;

            Point = new double[3];
            Center = new double[3];
            CurPoint = new double[3];
            CurNormal = new double[3];
            Normal = new double[3];
            ReceivedAxes = new bool[6];

            for (int i = 0; i < 3; ++i)
            {
                Point[i] = 0;
            }
            Point.CopyTo(Center, 0);
            Point.CopyTo(CurPoint, 0);
            Point.CopyTo(Normal, 0);
            Radius = 0;
            Multax = false;
            for (int i = 0; i < ReceivedAxes.Length; i++)
            {
                ReceivedAxes[i] = false;
            }
        }
        /// <summary>
        /// Drops the references to the host interfaces when the object is finalized.
        /// </summary>
        ~TInterpreter()
        {
            BEA = null;
            SS = null;
            EQ = null;
            CLR = null;
            Analyzer = null;
        }
        /// <summary>
        /// Returns a fixed identifier string for this interpreter.
        /// </summary>
        public string GetIdentifier()
        {
            return "{0E57E9A9-0E45-4943-894D-449253EC99EA}";
        }
        public FentaDor.INCT_RegisterList GetRegisters()
        {
            return Registers;
        }
        /// <summary>
        /// Each check is independent, so one object that implements several interfaces fills
        /// several fields; an object that matches none is ignored.
        /// </summary>
        public void SetInterface(object Intf)
        {
            if (Intf is FentaDor.INCT_BlockExecArray)
            {
                BEA = Intf as FentaDor.INCT_BlockExecArray;
            }
            if (Intf is FentaDor.INCT_SysState)
            {
                SS = Intf as FentaDor.INCT_SysState;
            }
            if (Intf is FentaDor.INCT_Equipment)
            {
                EQ = Intf as FentaDor.INCT_Equipment;
            }
            if (Intf is FentaDor.INCT_GeomCLData)
            {
                CLR = Intf as FentaDor.INCT_GeomCLData;
            }
            if (Intf is BrabeNex.INCT_Analyzer)
            {
                Analyzer = Intf as BrabeNex.INCT_Analyzer;
            }
        }
        /// <summary>
        /// Analyzer must already be set by SetInterface. EndUpdate sits in finally so the analyzer
        /// leaves update mode even if a setter throws.
        /// </summary>
        public void Initialize()
        {
            Analyzer.BeginUpdate();
            try
            {
                Analyzer.CanUseEqualToAssignRegister = true;
                Analyzer.RegistersContainSpaces = false;
                Analyzer.RegistersCanEndWithPlusOrMinus = false;
                Analyzer.RegistersCanEndWithNumber = true;
                Analyzer.LineBeginWithNumber = false;

                Analyzer.Comments.Add("[", "]");
                Analyzer.Comments.Add("(*", "*)");
                // "!", "%" and ";" are registered with an empty closing string, unlike the paired
                // "[ ]" and "(* *)".
                Analyzer.Comments.Add("!", "");
                Analyzer.Comments.Add("%", "");
                Analyzer.Comments.Add(";", "");

                Analyzer.Brackets.Add('(', ')');

                Analyzer.Quotes.Add('"');
            }
            finally 
            { 
                Analyzer.EndUpdate(); 
            }
        }
        /// <summary>
        /// Does nothing; the interpreter holds no state per operation.
        /// </summary>
        public void NextOperation()
        {

        }
        /// <summary>
        /// Reports zero processed characters with every flag false, leaving all line parsing to the
        /// host analyzer.
        /// </summary>
        public void TransLine(String CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine)
        {
            ProcessedChars = 0;
            NextLine = false;
            BreakLine = false;
        }
        /// <summary>
        /// Claims no extra register: Index is -1 and the result false.
        /// </summary>
        public bool DefineRegister(string Addr, out int Index)
        {
            Index = -1;

            return false;
        }
        /// <summary>
        /// The copies are taken before Point is refreshed. So Center and CurPoint take the
        /// interpreter's last target, and CurNormal its last direction; then the per-block flags
        /// reset.
        /// </summary>
        public void BeforeInterprete()
        {
            Point.CopyTo(Center, 0);
            Point.CopyTo(CurPoint, 0);
            Normal.CopyTo(CurNormal, 0);
            DelayedCmdMove = false;
            ByIJK = true;
            CoordSys = false;
            // Only after a real movement does the host position replace the target; otherwise
            // Point and Normal keep their own values.
            if (CLR.WasMovement())
            {
                TNC3DPoint P, N;
                CLR.GetLastPosition(out P, out N);
                Point[0] = P.X;
                Point[1] = P.Y;
                Point[2] = P.Z;
                Normal[0] = N.X;
                Normal[1] = N.Y;
                Normal[2] = N.Z;
            }
        }
	    /// <summary>
	    /// ExecNum indexes BEA. An exReg entry carries an index into SS, and an exObj entry carries
	    /// a TDelayedCmd code queued by AddDelayedCmd. Other exec types are ignored.
	    /// </summary>
	    public void Interprete(int ExecNum)
	    {
            INCT_BlockExecObject BExec = BEA.Get(ExecNum);

            try
            {
                switch (BExec.ExecType)
                {
                    case TNCExecObj.exReg: // Регистр
                        {
                            INCT_BaseReg BReg = SS[(BExec.ExecParam).ToInt32()];
                            try
                            {
                                Registers.RunCommand(BReg);
                            }
                            finally 
                            { 
                                BReg	= null; 
                            }
                            break;
                        }
                    case TNCExecObj.exObj: // Обьект
                        {
                            // Reverses the cast done in AddDelayedCmd, so the code comes back as a
                            // TDelayedCmd.
                            TDelayedCmd obj = (TDelayedCmd)BExec.ExecParam.ToInt32();
                            switch (obj)
                            {
                                case TDelayedCmd.dcCmdMove:
                                    {
                                        CmdMove();
                                        break;
                                    }
                            }
                            break;
                        }
                }
            }
            finally 
            { 
                BExec = null; 
            }

	    }
        public void AfterInterprete()
        {

        }
        public bool EndOfProgram()
        {
            return false;
        }

        /// <summary>
        /// 90 selects absolute mode, and any other value (the register lists 90 and 91) selects
        /// incremental.
        /// </summary>
        public void CmdAbsDimMode(INCT_BaseReg BR)
        {
            AbsDimMode = (BR.Int == 90);
        }
        /// <summary>
        /// Maps 17 to XY, 18 to ZX and 19 to YZ. The host is told only when the plane differs from
        /// LastPlane, so a repeated G17 sends nothing.
        /// </summary>
        public void CmdSetPlane(INCT_BaseReg BR)
        {
            TNCPlaneType Plane = TNCPlaneType.ptNone;

            switch (BR.Int)
            {
                case 17:
                    {
                        Plane = TNCPlaneType.ptXY;
                        break;
                    }
                case 18:
                    {
                        Plane = TNCPlaneType.ptZX;
                        break;
                    }
                case 19:
                    {
                        Plane = TNCPlaneType.ptYZ;
                        break;
                    }
            }
            if (LastPlane != Plane)
            {
                CLR.SetCurrentPlane(Plane);

                LastPlane = Plane;
            }
        }
        public void CmdCoordSys(INCT_BaseReg BR)
        {
            CoordSys = true;
        }
        /// <summary>
        /// For 0, rapid feed is output only when entering rapid mode, and any pending working feed
        /// is dropped. For 1 to 3, the working feed is only flagged; CmdFeedrate or CmdMove outputs
        /// it later. Every call queues a move, so a motion code alone can trigger one.
        /// </summary>
        public void CmdInterpolation(INCT_BaseReg BR)
        {
            switch (BR.Int)
            {
                case 0:
                    {
                        if (RapidMove != TRapidMove.rmRapid)
                        {
                            RapidMove = TRapidMove.rmRapid;
                            CLR.OutStandardFeed(TNCFeedType.ffRapid);
                            NeedWorkingFeedSet = false;
                        }
                        MotionType = TMotionType.mtLinear;
                        break;
                    }
                case 1:
                case 2:
                case 3:
                    {
                        if (RapidMove != TRapidMove.rmWorking)
                        {
                            NeedWorkingFeedSet = true;
                        }
                        switch (BR.Int)
                        {
                            case 1:
                                {
                                    MotionType = TMotionType.mtLinear;
                                    break;
                                }
                            case 2:
                                {
                                    MotionType = TMotionType.mtCircularCW;
                                    break;
                                }
                            case 3:
                                {
                                    MotionType = TMotionType.mtCircularCCW;
                                    break;
                                }
                        }
                        break; 
                    }
            }
            AddMoveCmd();
        }
        /// <summary>
        /// Returns a new array and leaves P untouched; Index must be 0 to 2. Example: P (10, 5, 0),
        /// incremental, Index 0, Value 2 gives (12, 5, 0).
        /// </summary>
        public double[] SetValue(double[] P, bool Abs, int Index, double Value)
        {
            double[] T = new double[3];
            P.CopyTo(T, 0);
            if (Abs)
            {
                T[Index] = Value;
            }
            else
            {
                T[Index] = T[Index] + Value;
            }
            return T;
        }
        /// <summary>
        /// Axis comes from the register Name; a name other than X, Y or Z maps to axis 0.
        /// </summary>
        public void CmdAxisMove(INCT_BaseReg BR)
        {
            if (CoordSys)
            {
                return;
            }
            int Axis = Axis_ByReg(BR.Name);
            ReceivedAxes[Axis] = true;
            Point = SetValue(Point, AbsDimMode, Axis, BR.Flt);
            AddMoveCmd();
        }
        /// <summary>
        /// Direction components are stored at ReceivedAxes 3 to 5, after the three linear axes.
        /// </summary>
        public void CmdToolDir(INCT_BaseReg BR)
        {
            if (CoordSys)
            {
                return;
            }
            int Axis = AxisN_ByReg(BR.Name);
            ReceivedAxes[Axis + 3] = true;
            Normal = SetValue(Normal, AbsDimMode, Axis, BR.Flt);
            AddMoveCmd();
        }
        /// <summary>
        /// Always incremental: with the start (10, 0, 0) and I -10, Center becomes (0, 0, 0). It
        /// also switches the arc back to centre mode.
        /// </summary>
        public void CmdArcCenter(INCT_BaseReg BR)
        {
            if (CoordSys)
            {
                return;
            }
            Center = SetValue(Center, false, AxisC_ByReg(BR.Name), BR.Flt);
            ByIJK = true;
            AddMoveCmd();
        }
        /// <summary>
        /// R alone queues no move; it takes effect when a motion or axis register in the same pass
        /// queues one.
        /// </summary>
        public void CmdArcRadius(INCT_BaseReg BR)
        {
            if (CoordSys)
            {
                return;
            }
            ByIJK = false;
            Radius = BR.Flt;
        }
        /// <summary>
        /// Output happens unless the mode is rapid with no working feed pending. So an F in a rapid
        /// block is only stored, and sent later once working motion is flagged.
        /// </summary>
        public void CmdFeedrate(INCT_BaseReg BR)
        {
            Feedrate = BR.Flt;
            if ((RapidMove != TRapidMove.rmRapid) || NeedWorkingFeedSet)
            {
                CLR.OutFeed(TNCFeedType.ffWorking, Feedrate, IsMPM);
                RapidMove = TRapidMove.rmWorking;
                NeedWorkingFeedSet = false;
            }
        }
        public void CmdMultaxOn(INCT_BaseReg BR)
        {
            Multax = true;
        }
        public void CmdMultaxOff(INCT_BaseReg BR)
        {
            Multax = false;
        }
        /// <summary>
        /// Only the first three elements are read.
        /// </summary>
        public TNC3DPoint ToPoint(double[] P)
        {
            TNC3DPoint Temp;
            Temp.X = P[0];
            Temp.Y = P[1];
            Temp.Z = P[2];
            return Temp;
        }
        /// <summary>
        /// Euclidean distance in 3D, for example from (0, 0, 0) to (3, 4, 0) it is 5.
        /// </summary>
        public double GetDistance(double[] P1, double[] P2)
        {
            double Temp = (Math.Pow(P1[0] - P2[0], 2) + Math.Pow(P1[1] - P2[1], 2) + Math.Pow(P1[2] - P2[2], 2));
            return Math.Sqrt(Temp);
        }
        /// <summary>
        /// The plane gives the two in-plane axis indexes: XY gives 0 and 1, YZ gives 1 and 2, ZX
        /// gives 2 and 0, and any other plane falls back to 0 and 1.
        /// </summary>
        public void GetAxisByPlane(out int Axis1, out int Axis2)
        {
            Axis1 = 0;
            Axis2 = 1;
            if (LastPlane == TNCPlaneType.ptYZ)
            {
                Axis1 = 1;
                Axis2 = 2;
            }
            else if (LastPlane == TNCPlaneType.ptZX)
            {
                Axis1 = 2;
                Axis2 = 0;
            }
        }
        /// <summary>
        /// Inputs within 1e-9 of plus or minus 1, or beyond, map to 0 or pi, so rounding just
        /// outside [-1, 1] cannot make Math.Acos return NaN.
        /// </summary>
        public double Acos(double D)
        {
            if (D < -0.999999999)
            {
                return System.Math.PI;
            }
            if (D > 0.999999999)
            {
                return 0;
            }
            return System.Math.Acos(D);
        }
        /// <summary>
        /// Three linear axes are needed in 3-axis mode; in multi-axis mode the three direction
        /// components are needed too.
        /// </summary>
        public bool GotAllAxes()
        {
            int Count = 3;
            if (Multax)
            {
                Count = 6;
            }
            for (int i = 0; i < Count; ++i)
            {
                if (!ReceivedAxes[i])
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Runs when the queued move object executes. It returns early under COORDSYS, and also
        /// when the host has no movement yet and not every needed axis has arrived, so the first
        /// move waits for a full position.
        /// </summary>
        public void CmdMove()
        {

            if (NeedWorkingFeedSet)
            {
                RapidMove = TRapidMove.rmWorking;
                CLR.OutFeed(TNCFeedType.ffWorking, Feedrate, IsMPM);
            }
            if (CoordSys)
            {
                return;
            }
            if (!CLR.WasMovement() && !GotAllAxes())
            {
                return;
            }
            // A block that ends where it starts is skipped, unless it turns the tool axis (multi-axis
            // mode) or is a circle by I, J, K, which is then full (CanBeFull).
            if (GetDistance(CurPoint, Point) == 0 && (!Multax || GetDistance(CurNormal, Normal) == 0)
                && (MotionType == TMotionType.mtLinear || !ByIJK))
            {
                return;
            }
            // Linear moves go out as 5-axis with the tool direction in multi-axis mode, and as
            // 3-axis otherwise.
            if (MotionType == TMotionType.mtLinear)
            {
                if (Multax)
                {
                    CLR.CutTo5d(ToPoint(Point), ToPoint(Normal));
                }
                else
                {
                    CLR.CutTo3d(ToPoint(Point));
                }
            }
            else
            {
                bool Full;
                if (ByIJK)
                {
                    // The radius is the mean of the two centre distances. Example: centre (0, 0),
                    // start (10, 0), end (0, 10) gives 10, or -10 for clockwise.
                    double DP = GetDistance(Center, Point);
                    double DC = GetDistance(Center, CurPoint);
                    Radius = (DP + DC) / 2;
                    if (MotionType == TMotionType.mtCircularCW)
                    {
                        Radius = -Radius;
                    }
                    Full = true;
                }
                else
                {
                    // From the chord D and radius R, Alfa = acos(D/(2R)) is the angle between the
                    // chord and the line to the centre. Example: start (0, 0), end (10, 0), R 10,
                    // counterclockwise: Alfa is 60 degrees, Phi is 0, and the centre is (5, 8.66).
                    double D = GetDistance(Point, CurPoint);
                    double Alfa = Acos(Math.Pow(D, 2) / (2 * D * Radius));
                    if (MotionType == TMotionType.mtCircularCW)
                    {
                        // Clockwise mirrors the centre across the chord; for the same example it
                        // becomes (5, -8.66).
                        Alfa = -Alfa;
                    }
                    // The copy sets the out-of-plane coordinate of Center to the end point's
                    // value, and the two lines below overwrite the in-plane ones.
                    Point.CopyTo(Center, 0);
                    int Axis1, Axis2;
                    GetAxisByPlane(out Axis1, out Axis2);
                    double Phi = Math.Atan2(Point[Axis2] - CurPoint[Axis2], Point[Axis1] - CurPoint[Axis1]);
                    Center[Axis1] = CurPoint[Axis1] + Radius * Math.Cos(Phi + Alfa);
                    Center[Axis2] = CurPoint[Axis2] + Radius * Math.Sin(Phi + Alfa);
                    if (MotionType == TMotionType.mtCircularCW)
                    {
                        Radius = -System.Math.Abs(Radius);
                    }
                    Full = false;
                }
                CLR.ArcTo2d(ToPoint(Point), ToPoint(Center), GetLastPlane(), Radius, Full);
            }
        }

        /// <summary>
        /// Only ptXY (1) and ptZX (2) pass through; any other value, ptYZ (3) included, yields
        /// ptXY.
        /// </summary>
        public TNCPlaneType GetLastPlane()
        {
            if ((LastPlane >= TNCPlaneType.ptXY) && (LastPlane <= TNCPlaneType.ptZX))
            {
                return LastPlane;
            }
            return TNCPlaneType.ptXY;
        }
        /// <summary>
        /// The command code travels as an IntPtr, and Interprete reads it back with ToInt32.
        /// </summary>
        public void AddDelayedCmd(TDelayedCmd Cmd)
        {
            BEA.Add(TNCExecObj.exObj, new IntPtr((int)Cmd));
        }
        /// <summary>
        /// Many registers in one block call this, but only the first queues the move.
        /// </summary>
        public void AddMoveCmd()
        {
            if (!DelayedCmdMove)
            {
                AddDelayedCmd(TDelayedCmd.dcCmdMove);
                DelayedCmdMove = true;
            }
        }
        /// <summary>
        /// Matches the register Name, not its address. X, Y and Z give 0, 1 and 2, and any other
        /// name gives 0.
        /// </summary>
        public int Axis_ByReg(string Reg)
        {
            int i = 0;
            if (Reg == "X")
            {
                i = 0;
            }
            else if (Reg == "Y")
            {
                i = 1;
            }
            else if (Reg == "Z")
            {
                i = 2;
            }
            return i;
        }
        public int AxisN_ByReg(string Reg)
        {
            int i = 0;
            // Names A3, B3 and C3 give direction components 0, 1 and 2; any other name gives 0.
            if (Reg == "A3")
            {
                i = 0;
            }
            else if (Reg == "B3")
            {
                i = 1;
            }
            else if (Reg == "C3")
            {
                i = 2;
            }
            return i;
        }
        public int AxisC_ByReg(string Reg)
        {
            int i = 0;
            // Matches the names XC, YC and ZC, which belong to the I, J and K registers.
            if (Reg == "XC")
            {
                i = 0;
            }
            else if (Reg == "YC")
            {
                i = 1;
            }
            else if (Reg == "ZC")
            {
                i = 2;
            }
            return i;
        }
    }
}
