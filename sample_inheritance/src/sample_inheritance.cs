using System;
using System.Collections.Generic;

#if OWN_INTERFACE_COPY // repeat copy of the interface library, built once by FentaDor/FentaDor.csproj
namespace FentaDor
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("35127D7B-BA81-49B2-A5AE-D18098C4D835")]
    [TypeIdentifier()]
    public interface INCT_BaseReg
    {
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        int Idx { get; }

        int Int { get; }

        double Flt { get; }
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("A582151F-4623-4054-8B53-4E4799CF915B")]
    [TypeIdentifier()]
    public interface INCT_BlockExecArray
    {
        int Add([In()] TNCExecObj ExecType, [In()] System.IntPtr ExecParam);

        [return: MarshalAs(UnmanagedType.Interface)]
        FentaDor.INCT_BlockExecObject Get([In()] int Index);

        [return: MarshalAs(UnmanagedType.Interface)]
        FentaDor.INCT_BlockExecObject Find([In()] TNCExecObj ExecType, [In()] System.IntPtr ExecParam, [In()] int FromIdx, out int Index);
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C1F8A31E-C05E-4A7E-AD14-7EB31CFAE356")]
    [TypeIdentifier()]
    public interface INCT_BlockExecObject
    {
        FentaDor.TNCExecObj ExecType { get; }

        System.IntPtr ExecParam { get; }

        bool IsOwn { get; }
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("F1996BF5-89CA-49D4-A667-79846F9EB459")]
    [TypeIdentifier()]
    public interface INCT_CLData
    {
        void AddSpindleSpeedOnRPM([In()] double RPM, [In()] int Range, [In()] bool Direction);

        void AddSpindleOff();

        void AddStop();

        void AddOpStop();

        void AddCoolant([In()] bool OnOff, [In()] int PipeNumber);

        void AddDelay([In()] double Value);

        void LoadTool([In()] int ToolID);
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3692B7BE-D814-40C3-AA71-DEAB06028410")]
    [TypeIdentifier()]
    public interface INCT_Interpreter
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIdentifier();

        [return: MarshalAs(UnmanagedType.Interface)]
        FentaDor.INCT_RegisterList GetRegisters();

        void SetInterface([In()] [MarshalAs(UnmanagedType.IUnknown)] object Intf);

        void Initialize();

        void NextOperation();

        void TransLine([In()] [MarshalAs(UnmanagedType.BStr)] string CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine);

        bool DefineRegister([In()] [MarshalAs(UnmanagedType.BStr)] string Addr, out int Index);

        void BeforeInterprete();

        void Interprete([In()] int ExecNum);

        void AfterInterprete();

        bool EndOfProgram();
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("47F76EBC-1A36-4E0E-968D-488C15BC012D")]
    [TypeIdentifier()]
    public interface INCT_Register
    {
        string Addr { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        string Comment { [return: MarshalAs(UnmanagedType.BStr)] get; }

        FentaDor.TNCSign Sign { get; }

        FentaDor.TNCPoint Point { get; }

        int BeforePoint { get; }

        int AfterPoint { get; }

        bool LeadingZeros { get; }

        bool TrailingZeroes { get; }

        FentaDor.TNCValueAvailType ValueAvail { get; }

        FentaDor.INCT_RegisterValues Values { [return: MarshalAs(UnmanagedType.Interface)] get; }

        bool Modal { get; }
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B678A0BB-EF18-4EA2-A52F-55DD4C938136")]
    [TypeIdentifier()]
    public interface INCT_RegisterList
    {
        FentaDor.INCT_Register this[[In()] int Index] { [return: MarshalAs(UnmanagedType.Interface)] get; }

        int Count { get; }
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8353FFC7-C4AB-4C46-AE86-605A56AAC1BE")]
    [TypeIdentifier()]
    public interface INCT_RegisterValues
    {
        [IndexerName("Value")]
        double this[[In()] int Index] { get; }

        int Count { get; }
    }

    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("E0088BD3-57DE-4163-8301-CA635434BE91")]
    [TypeIdentifier()]
    public interface INCT_SysState
    {
        [IndexerName("BR_ByIndex")]
        FentaDor.INCT_BaseReg this[[In()] int Index] { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [SpecialName()]
        [return: MarshalAs(UnmanagedType.Interface)]
        FentaDor.INCT_BaseReg get_BR_ByName([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
    }

    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCExecObj")]
    public enum TNCExecObj
    {
        exReg = 0,
        exObj = 1,
        exProc = 2,
    }

    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCPoint")]
    public enum TNCPoint
    {
        pntNoPoint = 0,
        pntPoint = 1,
        pntAlwaysPoint = 2,
    }

    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCSign")]
    public enum TNCSign
    {
        sgnNoSign = 0,
        sgnMinus = 1,
        sgnPlusAndMinus = 2,
    }

    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCValueAvailType")]
    public enum TNCValueAvailType
    {
        vatValue = 0,
        vatOnlyAddr = 1,
        vatBoth = 2,
    }
}
#endif

namespace sample_inheritance
{
    using System;
    using System.Collections.Generic;
    using FentaDor;

    public delegate void Command(INCT_BaseReg BR);

    public class Interpreter : MarshalByRefObject
    {
        /// <summary>
        /// Each call returns a new interpreter with its own register table and state; nothing is
        /// shared between instances.
        /// </summary>
        public INCT_Interpreter NCT_GetInterface()
        {
            return new TInterpreter();
        }

        public void NCT_FreeMemory()
        {
            // Collecting and then waiting for finalizers lets the finalizers of released
            // interpreters run before the host goes on.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    public class TInterpreter : MarshalByRefObject, INCT_Interpreter
    {
        private INCT_BlockExecArray BEA;
        private INCT_SysState SS;
        private INCT_CLData CLD;
        private INCT_Interpreter Parent;

        private TRegisterList Registers;

        private bool DwellCmd = false;
        private double Dwell = 0.0;
        private bool EndOfPrg = false;
        private double SpindleRPM = 0.0;
        private bool SpindleDirection = false;

        public TInterpreter()
        {
            // IP has to be set before Fill, because Fill binds IP's instance methods as register
            // commands and a null IP would throw there.
            Registers = new TRegisterList() { IP = this };
            Registers.Fill();

        }

        ~TInterpreter()
        {
            // The finalizer only drops references and resets flags; it does not release the COM
            // objects explicitly.
            BEA = null;
            SS = null;
            CLD = null;
            Parent = null;

            EndOfPrg = false;
            SpindleRPM = 0.0;
            SpindleDirection = false;
        }

        private bool IsActiveReg(string Name)
        {
            INCT_BaseReg br = SS.get_BR_ByName(Name);
            int dummy = 0;
            // Looks the register up by its base-register index in the host's execution array for
            // the current block, so a register counts as active only if it was queued in this
            // block; a null base register short-circuits before Find is called.
            return (br != null) && (BEA.Find(TNCExecObj.exReg, new IntPtr(br.Idx), 0, out dummy) != null);
        }

        public string GetIdentifier()
        {
            return "{AF789000-6ED6-4BFF-9DBB-E2DEA91DDD65}";
        }

        public INCT_RegisterList GetRegisters()
        {
            return Registers;
        }

        public void SetInterface(object Intf)
        {
            // One host object may implement several of these interfaces, so each check is
            // independent rather than else-if; a later call with a different object replaces only
            // the references it implements.
            if (Intf is INCT_BlockExecArray) BEA = Intf as INCT_BlockExecArray;
            if (Intf is INCT_SysState) SS = Intf as INCT_SysState;
            if (Intf is INCT_CLData) CLD = Intf as INCT_CLData;
            if (Intf is INCT_Interpreter) Parent = Intf as INCT_Interpreter;
        }

        public void Initialize()
        {
        }

        public void NextOperation()
        {
        }

        public void TransLine(string CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine)
        {
            // Out parameters get defaults first so that a null Parent still returns a complete
            // result that consumes nothing.
            ProcessedChars = 0;
            NextLine = false;
            BreakLine = false;

            if (Parent != null) Parent.TransLine(CurrentLine, out ProcessedChars, out NextLine, out BreakLine);
        }

        public bool DefineRegister(string Addr, out int Index)
        {
            bool result = false;
            INCT_BaseReg br = null;

            Index = -1;
            // X and P are claimed as dwell arguments only when G4 is present in the block;
            // otherwise the addresses go to the parent interpreter with their usual meaning.
            if (IsActiveReg("DWELL"))
            {
                if (Addr == "X")
                {
                    br = SS.get_BR_ByName("X DWELL");
                    if (br != null)
                    {
                        Index = br.Idx;
                        br = null;
                        result = true;
                    }
                }
                if (Addr == "P")
                {
                    br = SS.get_BR_ByName("P DWELL");
                    if (br != null)
                    {
                        Index = br.Idx;
                        br = null;
                        result = true;
                    }
                }
            }

            // Falls through to the parent whenever this plug-in did not bind the address,
            // including X or P in a block without DWELL, or when the named dwell register is
            // missing.
            if (!result && (Parent != null)) result = Parent.DefineRegister(Addr, out Index);

            return result;
        }

        public void BeforeInterprete()
        {
            // Reset per block so that CmdDwell queues at most one delayed dwell object per block.
            DwellCmd = false;
            if (Parent != null) Parent.BeforeInterprete();
        }

        public void Interprete(int ExecNum)
        {
            INCT_BlockExecObject be;
            INCT_BaseReg br;
            TDelayedCmd cmd;
            bool done = false;

            be = BEA.Get(ExecNum);
            try
            {
                switch (be.ExecType)
                {
                    case TNCExecObj.exReg:
                        // ExecParam for exReg is a base-register index into the system state,
                        // matching the index passed to Find in IsActiveReg.
                        br = SS[be.ExecParam.ToInt32()];
                        // Registers are matched by Name, not address, because several entries
                        // share the address M and are told apart only by their value lists.
                        if(Registers.Find(br.Name) != null)
                        {
                            Registers.RunCommand(br);
                            done = true;
                        }
                        break;
                    case TNCExecObj.exObj:
                        if (be.IsOwn)
                        {
                            // Own exec objects carry a TDelayedCmd value packed into ExecParam by
                            // AddDelayedCmd, so the pointer is read back as an int rather than
                            // dereferenced.
                            cmd = (TDelayedCmd)be.ExecParam.ToInt32();
                            if (cmd == TDelayedCmd.dcCmdDwell) DoDwell();
                            done = true;
                        }
                        break;
                }
            }
            finally
            {
                be = null;
                br = null;
            }

            // Anything this plug-in did not handle, such as foreign registers or exProc entries,
            // goes to the parent with the same index; with no parent it is silently dropped.
            if (!done && (Parent != null)) Parent.Interprete(ExecNum);
        }

        public void AfterInterprete()
        {
            if (Parent != null) Parent.AfterInterprete();
        }

        public bool EndOfProgram()
        {
            return EndOfPrg;
        }

        /// <summary>
        /// Queues the dwell as a delayed object instead of emitting it at once, so that the X or P
        /// DWELL value, which may be read later in the same block, is already stored in Dwell when
        /// DoDwell runs.
        /// </summary>
        public void CmdDwell(INCT_BaseReg BR)
        {
            if (!DwellCmd)
            {
                AddDelayedCmd(TDelayedCmd.dcCmdDwell);
                DwellCmd = true;
            }
        }

        public void AddDelayedCmd(TDelayedCmd Cmd)
        {
            BEA.Add(TNCExecObj.exObj, new IntPtr((int)Cmd));
        }

        public void SetDwell(INCT_BaseReg BR) { Dwell = BR.Flt; }

        /// <summary>
        /// Emits the last value stored by SetDwell; if no X or P value was given since the previous
        /// dwell, the earlier value is reused, starting from 0.0.
        /// </summary>
        public void DoDwell() { CLD.AddDelay(Dwell); }

        public void CmdSpindle(INCT_BaseReg BR) 
        { 
            // Speed is recorded but direction keeps its last value, so S1000 before any M3 or M4
            // emits with direction false; range is always passed as 1.
            SpindleRPM = BR.Flt;
            CLD.AddSpindleSpeedOnRPM(SpindleRPM, 1, SpindleDirection); 
        }

        public void CmdSpindleRot(INCT_BaseReg BR) 
        {
            // Only M3 sets direction true; M4 and any other value make it false. The stored RPM is
            // emitted again with the new direction, so an M3 before any S emits 0 RPM.
            SpindleDirection = BR.Int == 3;
            CLD.AddSpindleSpeedOnRPM(SpindleRPM, 1, SpindleDirection); 
        }

        public void CmdSpindleStop(INCT_BaseReg BR) { CLD.AddSpindleOff(); }

        public void CmdPrgStop(INCT_BaseReg BR) { CLD.AddStop(); }

        public void CmdOpStop(INCT_BaseReg BR) { CLD.AddOpStop(); }

        /// <summary>
        /// Only raises a flag that the host polls through EndOfProgram; no tool-path command is
        /// produced for M2 or M30.
        /// </summary>
        public void CmdPrgEnd(INCT_BaseReg BR) { EndOfPrg = true; }

        /// <summary>
        /// M8 turns coolant on and every other value, M9 in this table, turns it off; pipe number
        /// is always 0.
        /// </summary>
        public void CmdCoolant(INCT_BaseReg BR) { CLD.AddCoolant(BR.Int == 8, 0); }

        public void CmdToolCall(INCT_BaseReg BR) 
        {
            CLD.LoadTool(BR.Int); 
        }
    }

    public enum TDelayedCmd
    {
        dcCmdDwell = 1
    }

    public class TRegisterList : INCT_RegisterList
    {
        private List<TRegister> Items = new List<TRegister>();

        public TInterpreter IP;

        public int Count { get { return Items.Count; } }
        public INCT_Register this[int index] { get { return Items[index]; } }

        private void Add(
            string Addr,
            string Id,
            string Name,
            string Comment,
            TNCSign Sign,
            TNCPoint Point,
            int BeforePoint,
            int AfterPoint,
            bool LeadingZeros,
            bool TrailingZeroes,
            TNCValueAvailType ValueAvail,
            double[] Values,
            bool Modal,
            Command Cmd)
        {
            TRegisterValues tv = new TRegisterValues();
            tv.Add(Values);

            TRegister tr = new TRegister()
            {
                Addr = Addr,
                Id = Id,
                Name = Name,
                Comment = Comment,
                Sign = Sign,
                Point = Point,
                BeforePoint = BeforePoint,
                AfterPoint = AfterPoint,
                LeadingZeros = LeadingZeros,
                TrailingZeroes = TrailingZeroes,
                ValueAvail = ValueAvail,
                Values = tv,
                Modal = Modal,
                Cmd = Cmd
            };

            Items.Add(tr);
        }

        public void Fill()
        {
            // Several entries share the M address; the values list, such as 3 and 4 for MSpRot or
            // 8 and 9 for MCoolant, is what tells them apart.
            Add("S", "", "Spindle", "Spindle Speed in r/m", TNCSign.sgnMinus, TNCPoint.pntNoPoint, 4, 0,
                false, false, TNCValueAvailType.vatValue, null, false, IP.CmdSpindle);
            Add("M", "", "MSpRot", "M spindle", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 1, 0, true, false, TNCValueAvailType.vatValue,
                new double[] { 3, 4 }, true, IP.CmdSpindleRot);
            Add("M", "", "MSpStop", "M spindle stop", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 1, 0, true, false, TNCValueAvailType.vatValue,
                new double[] { 5 }, false, IP.CmdSpindleStop);
            Add("M", "", "MPrStop", "M program stop", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 1, 0, true, false, TNCValueAvailType.vatValue,
                new double[] { 00 }, false, IP.CmdPrgStop);
            Add("M", "", "MOpStop", "M operetion stop", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 1, 0, true, false, TNCValueAvailType.vatValue,
                new double[] { 1 }, false, IP.CmdOpStop);
            Add("M", "", "MPrEnd", "M program end", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 1, 0, true, false, TNCValueAvailType.vatValue,
                new double[] { 2, 30 }, true, IP.CmdPrgEnd);
            Add("M", "", "MCoolant", "Coolant on/off", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 1, 0, false, false, TNCValueAvailType.vatValue,
                new double[] { 8, 9 }, true, IP.CmdCoolant); //может принимать значения 8,9
            Add("T", "", "Tool", "Tool function", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 4, 0, false, false, TNCValueAvailType.vatValue,
                null, false, IP.CmdToolCall);
            Add("G", "", "DWELL", "Dwell", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, true, false, TNCValueAvailType.vatValue,
                new double[] { 4 }, true, IP.CmdDwell);
            // X and P DWELL have an empty address, so they are reached only through DefineRegister
            // when a DWELL is active in the block, never by plain address matching.
            Add("", "", "X DWELL", "Specify a time or spindle speed (decimal point permitted)", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, 
                false, false, TNCValueAvailType.vatValue, null, false, IP.SetDwell);
            Add("", "", "P DWELL", "Specify a time or spindle speed (decimal point not permitted)", TNCSign.sgnMinus, TNCPoint.pntNoPoint, 5, 0,
                false, false, TNCValueAvailType.vatValue, null, false, IP.SetDwell);
        }

        public TRegister Find(string Name)
        {
            // Returns the first entry with that name, or null; names in Fill are unique, so the
            // order does not matter here.
            return Items.Find(It => (It.Name == Name));
        }

        public void RunCommand(INCT_BaseReg BR)
        {
            TRegister reg = Find(BR.Name);
            // A matching entry without a command is skipped silently, and the caller still treats
            // the register as handled.
            if((reg != null) && (reg.Cmd != null)) reg.Cmd(BR);
        }
    }

    public class TRegister : INCT_Register
    {
        public string Addr { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public TNCSign Sign { get; set; }

        public TNCPoint Point { get; set; }

        public int BeforePoint { get; set; }

        public int AfterPoint { get; set; }

        public bool LeadingZeros { get; set; }

        public bool TrailingZeroes { get; set; }

        public TNCValueAvailType ValueAvail { get; set; }

        public INCT_RegisterValues Values { get; set; }

        public bool Modal { get; set; }

        public Command Cmd { get; set; }
    }

    //внешнее значение
    public class TRegisterValues : INCT_RegisterValues
    {
        private List<double> Items = new List<double>();

        public int Count { get { return Items.Count; } }
        public double this[int index] { get { return Items[index]; } }

        double INCT_RegisterValues.this[int index] { get { return this[index]; } }

        public void Add(double[] Values)
        {
            // Null means no fixed value list, as for S and T, which take any number; the register
            // then gets an empty values collection rather than null.
            if (Values != null) Items.AddRange(Values);
        }
    }
}
