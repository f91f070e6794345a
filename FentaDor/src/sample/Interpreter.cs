/*
 * Interprets NC program blocks. Interpreter hands out TInterpreter objects, which expect
 * SetInterface to supply their interfaces before Initialize, BeforeInterprete before each group of
 * Interprete calls, and Interprete for each entry. Register entries are routed by name through
 * TRegisterList to the Cmd methods. These update modal state (dimension mode, plane, motion type,
 * feed) and push axis values into the linear or circular former. Any register that can move the
 * tool queues one delayed move into BEA. When Interprete reaches that entry, CmdMove outputs any
 * pending working feed and has the matching former build the path.
 */
namespace sample
{
    using System;
    using BrabeNex;
    using TallaRex;
    using FentaDor;

    /// <summary>
    /// Each NCT_GetInterface call returns a fresh TInterpreter with its own register table and
    /// modal state.
    /// </summary>
    public class Interpreter : MarshalByRefObject
    {
        public INCT_Interpreter NCT_GetInterface()
        {
            return new TInterpreter();
        }
        public void NCT_FreeMemory()
        {
            // Forces a full collection and waits for pending finalizers, so finalizers of
            // TInterpreter objects no longer referenced have run before this returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    public class TInterpreter : MarshalByRefObject, INCT_Interpreter
    {
        /// <summary>
        /// Entry list of the current block; Interprete reads it by index and AddDelayedCmd appends
        /// to it.
        /// </summary>
        private INCT_BlockExecArray BEA;
        private INCT_SysState SS;
        private INCT_Equipment EQ;
        private INCT_CLData CLD;
        private INCT_Analyzer Analyzer;

        /// <summary>
        /// Register table built in the constructor; its Cmd delegates are bound to this instance.
        /// </summary>
        private TRegisterList Registers;
        private INCT_LinearMotionFormer LMF;
        private INCT_CircularMotionFormer CMF;

        /// <summary>
        /// True initially and after G90, false after any other GAbsInc value; passed as the Abs
        /// flag whenever an axis end point is set.
        /// </summary>
        private bool AbsDimMode;
        /// <summary>
        /// Last plane sent to CLD; CmdSetPlane only outputs a plane when it differs from this.
        /// </summary>
        private TNCPlaneType LastPlane;

        private enum TRapidMove
        {
            rmNone,
            rmRapid,
            rmWorking
        }
        /// <summary>
        /// Last feed kind output: rmNone until the first output, rmRapid after G0, rmWorking once a
        /// working feed has been output.
        /// </summary>
        TRapidMove RapidMove;

        private enum TMotionType
        {
            mtLinear,
            mtCircularCW,
            mtCircularCCW
        }
        /// <summary>
        /// Chooses which former receives axis values and builds the path; set by G0 to G3 and
        /// starts as mtLinear.
        /// </summary>
        TMotionType MotionType;
        /// <summary>
        /// Set when G1, G2 or G3 arrives while the working feed is not current, so the next F
        /// register or queued move outputs it.
        /// </summary>
        bool NeedWorkingFeedSet;
        TMoveAxes MoveAxes;
        double Feedrate;
        bool IsMPM;
        /// <summary>
        /// Lets AddMoveCmd queue at most one move until BeforeInterprete clears it.
        /// </summary>
        private bool DelayedCmdMove;

        public TInterpreter()
        {
            this.Registers = new TRegisterList();
            this.Registers.IP = this;
            this.Registers.Fill();
            this.AbsDimMode = true;
            this.LastPlane = default(TNCPlaneType);
            this.Feedrate = 0;
            this.IsMPM = true;
            this.MoveAxes = new TMoveAxes();
        }

        ~TInterpreter()
        {
            LMF = null;
            CMF = null;
            BEA = null;
            SS = null;
            EQ = null;
            CLD = null;
            Analyzer = null;
        }

        public string GetIdentifier()
        {
            return "{80F754D9-EE7B-47CF-A802-A9424D9F6749}";
        }

        public INCT_RegisterList GetRegisters()
        {
            return Registers;
        }

        /// <summary>
        /// Each check is independent, so one object implementing several interfaces fills several
        /// fields, and a later call with the same interface replaces the earlier reference.
        /// Initialize uses Analyzer, SS, EQ and CLD, so they must be supplied first.
        /// </summary>
        public void SetInterface(object Intf)
        {
            if (Intf is INCT_BlockExecArray)
                BEA = Intf as INCT_BlockExecArray;
            if (Intf is INCT_SysState)
                SS = Intf as INCT_SysState;
            if (Intf is INCT_Equipment)
                EQ = Intf as INCT_Equipment;
            if (Intf is INCT_CLData)
                CLD = Intf as INCT_CLData;
            if (Intf is INCT_Analyzer)
                Analyzer = Intf as INCT_Analyzer;
        }
        /// <summary>
        /// Init Analyzer options
        /// </summary>
        public void Initialize()
        {
            // The finally block makes EndUpdate run even if one of the settings throws.
            Analyzer.BeginUpdate();
            try
            {
                Analyzer.CanUseEqualToAssignRegister = false;
                Analyzer.RegistersContainSpaces = false;
                Analyzer.RegistersCanEndWithPlusOrMinus = false;
                Analyzer.RegistersCanEndWithNumber = false;
                Analyzer.LineBeginWithNumber = false;
                Analyzer.Comments.Add("(", ")");
                Analyzer.Comments.Add("(*", "*)");
                Analyzer.Comments.Add("!", "");
                Analyzer.Comments.Add("%", "");
                Analyzer.Comments.Add(";", "");
                Analyzer.Brackets.Add(91, 93);
            }
            finally
            {
                Analyzer.EndUpdate();
            }

            // Axes must be collected before the linear former is created, because InitLMF hands
            // their indexes to it.
            this.InitAxes();

            LMF = (INCT_LinearMotionFormer)CLD.CreateLinearMotionFormer();
            LMF.ClearGotoMode = true;
            this.MoveAxes.InitLMF(LMF);

            CMF = (INCT_CircularMotionFormer)CLD.CreateCircularMotionFormer();
        }

        public void NextOperation()
        {
        }

        public void TransLine(string CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine)
        {
            ProcessedChars = 0;
            NextLine = false;
            BreakLine = false;
        }

        public bool DefineRegister(string Addr, out int Index)
        {
            Index = -1;
            return false;
        }

        /// <summary>
        /// Restarts both formers and the arc center before a block's entries run, and allows a new
        /// move to be queued.
        /// </summary>
        public void BeforeInterprete()
        {
            LMF.InitBlock();
            CMF.InitBlock();
            CMF.InitCenterPoint();

            DelayedCmdMove = false;
        }

        public void Interprete(int ExecNum)
        {
            // An entry is either a register (exReg, where ExecParam is its index in SS) or an
            // object queued by AddDelayedCmd (exObj, where ExecParam holds a TDelayedCmd value).
            var exec = BEA.Get(ExecNum);
            try
            {
                switch (exec.ExecType)
                {
                    case TNCExecObj.exReg:
                        {
                            var BR = SS[(exec.ExecParam).ToInt32()];
                            try
                            {
                                // Dispatches by register name to the Cmd delegate assigned in
                                // TRegisterList.Fill.
                                Registers.RunCommand(BR);
                            }
                            finally
                            {
                                BR = null;
                            }
                            break;
                        }
                    case TNCExecObj.exObj:
                        {
                            // Reverses the encoding in AddDelayedCmd; only dcCmdMove is acted on,
                            // and other values are ignored.
                            TDelayedCmd cmd = (TDelayedCmd)(int)exec.ExecParam;
                            if (cmd == TDelayedCmd.dcCmdMove)
                                CmdMove();
                            break;
                        }
                }
            }
            finally
            {
                exec = null;
            }
        }

        public void AfterInterprete()
        {
        }

        public bool EndOfProgram()
        {
            return false;
        }

        public void CmdAbsDimMode(INCT_BaseReg BR)
        {
            // G90 selects absolute; any other value, such as 91, selects incremental.
            AbsDimMode = BR.Int == 90;
        }

        public void CmdSetPlane(INCT_BaseReg BR)
        {
            // Values other than 17, 18 or 19 yield ptNone, which is also sent to CLD when it
            // differs from the last plane.
            TNCPlaneType plane = TNCPlaneType.ptNone;
            switch (BR.Int)
            {
                case 17:
                    plane = TNCPlaneType.ptXY;
                    break;
                case 18:
                    plane = TNCPlaneType.ptZX;
                    break;
                case 19:
                    plane = TNCPlaneType.ptYZ;
                    break;
            }
            if (LastPlane != plane)
            {
                CLD.SetCurrentPlane(plane);
                LastPlane = plane;
            }
        }

        public void CmdInterpolation(INCT_BaseReg BR)
        {
            // G0 outputs the rapid feed only when rapid is not already active, and it cancels any
            // pending working feed. G1 to G3 only mark the working feed as pending. Example: after
            // G0, the block G1 X10 F100 sets the flag at G1; if F100 runs before the move, it
            // outputs feed 100 and clears the flag, so CmdMove adds no second output. A value
            // outside 0 to 3 leaves the motion type unchanged but still queues a move.
            switch (BR.Int)
            {
                case 0:
                    if (RapidMove != TInterpreter.TRapidMove.rmRapid)
                    {
                        RapidMove = TInterpreter.TRapidMove.rmRapid;
                        CLD.OutStandardFeed(TNCFeedType.ffRapid);
                        this.NeedWorkingFeedSet = false;
                    }
                    MotionType = TInterpreter.TMotionType.mtLinear;
                    break;
                case 1:
                case 2:
                case 3:
                    if (RapidMove != TInterpreter.TRapidMove.rmWorking)
                        this.NeedWorkingFeedSet = true;
                    // The arc direction goes to CMF at once; a linear G1 does not touch CMF.
                    switch (BR.Int)
                    {
                        case 1:
                            MotionType = TInterpreter.TMotionType.mtLinear;
                            break;
                        case 2:
                            MotionType = TInterpreter.TMotionType.mtCircularCW;
                            CMF.SetMode(TNCCircularMode.cmCW);
                            break;
                        case 3:
                            MotionType = TInterpreter.TMotionType.mtCircularCCW;
                            CMF.SetMode(TNCCircularMode.cmCCW);
                            break;
                    }
                    break;
            }
            this.AddMoveCmd();
        }

        public void CmdAxisMove(INCT_BaseReg BR)
        {
            // Linear moves address the axis by equipment index from MoveAxes. Arcs address it by
            // X/Y/Z type, where any other name, such as A, maps to axX.
            if (this.MotionType == TInterpreter.TMotionType.mtLinear)
                LMF.SetAxisValue(AbsDimMode, Axis_ByReg(BR.Name), BR.Flt);
            else
                CMF.SetEndPoint(AbsDimMode, AxisE_ByReg(BR.Name), BR.Flt);
            this.AddMoveCmd();
        }

        public void CmdCoordSys(INCT_BaseReg BR)
        {
            // Any COORDSYS register switches LMF to physical goto mode; the register value is not
            // read.
            LMF.SetGotoMode(TNCGotoMode.gtmPhysic);
        }

        public void CmdArcCenter(INCT_BaseReg BR)
        {
            // Arc center values are passed as incremental (Abs false) whatever AbsDimMode says;
            // the names XC, YC and ZC belong to the I, J and K registers.
            CMF.SetCenterPoint(false, AxisC_ByReg(BR.Name), BR.Flt);
        }

        public void CmdArcRadius(INCT_BaseReg BR)
        {
            CMF.SetRadius(BR.Flt);
        }

        public void CmdFeedrate(INCT_BaseReg BR)
        {
            // The value is stored even when not output, so CmdMove can output it later. Output is
            // skipped only while rapid is active with no pending working feed; for example, after
            // G0 alone, an F is just stored.
            this.Feedrate = BR.Flt;
            if (this.RapidMove != TInterpreter.TRapidMove.rmRapid || this.NeedWorkingFeedSet)
            {
                CLD.OutFeed(TNCFeedType.ffWorking, this.Feedrate, this.IsMPM);
                this.RapidMove = TInterpreter.TRapidMove.rmWorking;
                this.NeedWorkingFeedSet = false;
            }
        }

        public void CmdMove()
        {
            // Outputs the stored Feedrate while a working feed is pending; Feedrate is 0 if no F
            // register has run yet.
            if (this.NeedWorkingFeedSet)
            {
                this.RapidMove = TInterpreter.TRapidMove.rmWorking;
                CLD.OutFeed(TNCFeedType.ffWorking, this.Feedrate, this.IsMPM);
            }
            // The former is picked by the MotionType in effect when the queued entry runs.
            if (this.MotionType == TInterpreter.TMotionType.mtLinear)
                LMF.MakeWorkpath();
            else
                CMF.MakeWorkpath(this.GetLastPlane());
        }

        public TNCPlaneType GetLastPlane()
        {
            // Arcs need a concrete plane, so anything other than XY, ZX or YZ falls back to XY,
            // including ptNone from an unknown plane code.
            if (LastPlane == TNCPlaneType.ptXY || LastPlane == TNCPlaneType.ptZX || LastPlane == TNCPlaneType.ptYZ)
                return LastPlane;
            else
                return TNCPlaneType.ptXY;
        }

        public void AddDelayedCmd(TDelayedCmd Cmd)
        {
            // The command value travels as the entry's ExecParam and Interprete casts it back, so
            // the two conversions must stay matched.
            BEA.Add(TNCExecObj.exObj, (IntPtr)(Int32)Cmd);
        }

        public void AddMoveCmd()
        {
            // However many axis or interpolation registers call this, only the first queues a
            // move.
            if (!this.DelayedCmdMove)
            {
                AddDelayedCmd(TDelayedCmd.dcCmdMove);
                this.DelayedCmdMove = true;
            }
        }

        public void InitAxes()
        {
            var I = 0;
            // Visits every register slot in SS. Null slots, empty Ids and Ids for which EQ returns
            // -1 are skipped; each remaining register Name is mapped to its axis index.
            while (I <= SS.BR_Count - 1)
            {
                var BR = SS[I];
                try
                {
                    if (BR != null)
                    {
                        var id = BR.Id;
                        if (!string.IsNullOrEmpty(id))
                        {
                            var Idx = EQ.GetAxisIndex(id);
                            if (Idx != -1)
                                this.MoveAxes.Add(BR.Name, Idx);
                        }
                    }
                }
                finally
                {
                    BR = null;
                }
                I++;
            }
        }

        /// <summary>
        /// A name with no axis gives -1, which is passed on to LMF.SetAxisValue unchanged.
        /// </summary>
        public int Axis_ByReg(string Reg)
        {
            var Res = MoveAxes.Find(Reg);
            if (Res != null)
                return Res.Idx;
            else
                return -1;
        }

        public TNCAxisType AxisE_ByReg(string Reg)
        {
            // Unknown names fall back to axX, the same result as X.
            TNCAxisType axisType = TNCAxisType.axX;
            switch (Reg)
            {
                case "X":
                    axisType = TNCAxisType.axX;
                    break;
                case "Y":
                    axisType = TNCAxisType.axY;
                    break;
                case "Z":
                    axisType = TNCAxisType.axZ;
                    break;
            }
            return axisType;
        }

        public TNCAxisType AxisC_ByReg(string Reg)
        {
            // Matches the Names given to the I, J and K registers; unknown names fall back to axX.
            TNCAxisType axisType = TNCAxisType.axX;
            switch (Reg)
            {
                case "XC":
                    axisType = TNCAxisType.axX;
                    break;
                case "YC":
                    axisType = TNCAxisType.axY;
                    break;
                case "ZC":
                    axisType = TNCAxisType.axZ;
                    break;
            }
            return axisType;
        }


    }
}
