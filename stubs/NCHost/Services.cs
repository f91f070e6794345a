// Stand-in for the services the CNC machine simulator hands to an NC interpreter plug-in through
// SetInterface (block exec array, system state, equipment, CL data with its motion and drilling
// cycle formers, line analyser). Each prints every call it receives and keeps only the state the
// plug-ins read back (axis values, last position, register values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BrabeNex;
using FentaDor;
using TallaRex;

namespace NCHost
{
    static class Fmt
    {
        public static string N(double v) { return v.ToString("0.####", CultureInfo.InvariantCulture); }
        public static string P(TNC3DPoint p) { return "(" + N(p.X) + "," + N(p.Y) + "," + N(p.Z) + ")"; }
    }

    /// <summary>One entry of the block's exec list; Owner is the interpreter that added it (null: the host).</summary>
    public class ExecEntry
    {
        public TNCExecObj Type;
        public IntPtr Param;
        public object Owner;
    }

    /// <summary>An entry as one interpreter sees it: IsOwn is true only for entries it added itself.</summary>
    public class BlockExecObject : INCT_BlockExecObject
    {
        readonly ExecEntry E;
        readonly object Viewer;
        public BlockExecObject(ExecEntry e, object viewer) { E = e; Viewer = viewer; }
        public TNCExecObj ExecType { get { return E.Type; } }
        public IntPtr ExecParam { get { return E.Param; } }
        public bool IsOwn { get { return E.Owner != null && E.Owner == Viewer; } }
    }

    /// <summary>The block's exec list as handed to one interpreter (all views share one list).</summary>
    public class BlockExecArray : INCT_BlockExecArray
    {
        readonly List<ExecEntry> Items;
        readonly object Owner;
        readonly Action<string> Log;
        public BlockExecArray(List<ExecEntry> items, object owner, Action<string> log) { Items = items; Owner = owner; Log = log; }

        public int Add(TNCExecObj ExecType, IntPtr ExecParam)
        {
            Items.Add(new ExecEntry { Type = ExecType, Param = ExecParam, Owner = Owner });
            Log("BEA.Add(" + ExecType + ", " + ExecParam + ") -> " + (Items.Count - 1));
            return Items.Count - 1;
        }

        public INCT_BlockExecObject Get(int Index) { return new BlockExecObject(Items[Index], Owner); }

        public INCT_BlockExecObject Find(TNCExecObj ExecType, IntPtr ExecParam, int FromIdx, out int Index)
        {
            for (Index = Math.Max(FromIdx, 0); Index < Items.Count; Index++)
                if (Items[Index].Type == ExecType && Items[Index].Param == ExecParam)
                    return Get(Index);
            Index = -1;
            return null;
        }
    }

    /// <summary>One base register per register definition; the host writes the word's value into it.</summary>
    public class BaseReg : INCT_BaseReg
    {
        public INCT_Register Def;
        public string Name { get; set; }
        public string Id { get; set; }
        public int Idx { get; set; }
        public int Int { get; set; }
        public double Flt { get; set; }
    }

    public class SysState : INCT_SysState
    {
        public readonly List<BaseReg> Regs = new List<BaseReg>();
        public INCT_BaseReg this[int Index] { get { return Regs[Index]; } }
        public int BR_Count { get { return Regs.Count; } }
        public INCT_BaseReg get_BR_ByName(string Name) { return Regs.FirstOrDefault(r => r.Name == Name); }

        public void AddList(INCT_RegisterList list)
        {
            for (int i = 0; list != null && i < list.Count; i++)
            {
                var def = list[i];
                Regs.Add(new BaseReg { Def = def, Name = def.Name, Id = def.Id, Idx = Regs.Count });
            }
        }
    }

    /// <summary>A machine with axes X, Y, Z, A, B, C at indexes 0 to 5.</summary>
    public class Equipment : INCT_Equipment
    {
        public static readonly string[] Axes = { "X", "Y", "Z", "A", "B", "C" };
        readonly Action<string> Log;
        public Equipment(Action<string> log) { Log = log; }
        public int GetAxisIndex(string Name)
        {
            int idx = Array.IndexOf(Axes, Name);
            Log("EQ.GetAxisIndex(" + Name + ") -> " + idx);
            return idx;
        }
    }

    public class Analyzer : INCT_Analyzer, INCT_Comments, INCT_Brackets, INCT_Quotes
    {
        readonly Action<string> Log;
        public readonly List<KeyValuePair<string, string>> CommentList = new List<KeyValuePair<string, string>>();
        public readonly List<KeyValuePair<char, char>> BracketList = new List<KeyValuePair<char, char>>();
        public readonly List<char> QuoteList = new List<char>();
        bool canUseEqual, containSpaces, endWithPlusOrMinus, endWithNumber, lineBeginWithNumber;
        public Analyzer(Action<string> log) { Log = log; }

        public void BeginUpdate() { Log("Analyzer.BeginUpdate()"); }
        public void EndUpdate() { Log("Analyzer.EndUpdate()"); }
        public bool CanUseEqualToAssignRegister { get { return canUseEqual; } set { canUseEqual = value; Log("Analyzer.CanUseEqualToAssignRegister = " + value); } }
        public bool RegistersContainSpaces { get { return containSpaces; } set { containSpaces = value; Log("Analyzer.RegistersContainSpaces = " + value); } }
        public bool RegistersCanEndWithPlusOrMinus { get { return endWithPlusOrMinus; } set { endWithPlusOrMinus = value; Log("Analyzer.RegistersCanEndWithPlusOrMinus = " + value); } }
        public bool RegistersCanEndWithNumber { get { return endWithNumber; } set { endWithNumber = value; Log("Analyzer.RegistersCanEndWithNumber = " + value); } }
        public bool LineBeginWithNumber { get { return lineBeginWithNumber; } set { lineBeginWithNumber = value; Log("Analyzer.LineBeginWithNumber = " + value); } }
        public INCT_Comments Comments { get { return this; } }
        public INCT_Brackets Brackets { get { return this; } }
        public INCT_Quotes Quotes { get { return this; } }

        int INCT_Comments.Add(string Open, string Close)
        {
            CommentList.Add(new KeyValuePair<string, string>(Open, Close));
            Log("Analyzer.Comments.Add(\"" + Open + "\", \"" + Close + "\")");
            return CommentList.Count - 1;
        }

        int INCT_Brackets.Add(ushort Open, ushort Close)
        {
            BracketList.Add(new KeyValuePair<char, char>((char)Open, (char)Close));
            Log("Analyzer.Brackets.Add('" + (char)Open + "', '" + (char)Close + "')");
            return BracketList.Count - 1;
        }

        int INCT_Quotes.Add(ushort Sym)
        {
            QuoteList.Add((char)Sym);
            Log("Analyzer.Quotes.Add('" + (char)Sym + "')");
            return QuoteList.Count - 1;
        }
    }

    /// <summary>
    /// The CL data store, for both kinds of plug-in: former-based (INCT_CLData) and geometry
    /// computing (INCT_GeomCLData). Axis values and the last position follow the moves it receives.
    /// </summary>
    public class CLData : INCT_CLData, INCT_GeomCLData
    {
        readonly Action<string> Log;
        public readonly double[] Axes = new double[Equipment.Axes.Length];
        public TNCPlaneType Plane = TNCPlaneType.ptXY;
        TNC3DPoint LastP, LastN;
        bool Moved;
        List<KeyValuePair<int, double>> Multi;
        public CLData(Action<string> log) { Log = log; LastN.Z = 1; }

        public void OutStandardFeed(TNCFeedType Feed) { Log("CLD.OutStandardFeed(" + Feed + ")"); }
        public void OutFeed(TNCFeedType Feed, double Value, bool mpm) { Log("CLD.OutFeed(" + Feed + ", " + Fmt.N(Value) + ", mpm=" + mpm + ")"); }
        public void SetCurrentPlane(TNCPlaneType Plane) { this.Plane = Plane; Log("CLD.SetCurrentPlane(" + Plane + ")"); }

        public object CreateLinearMotionFormer() { Log("CLD.CreateLinearMotionFormer()"); return new LinearMotionFormer(this, Log); }
        public object CreateCircularMotionFormer() { Log("CLD.CreateCircularMotionFormer()"); return new CircularMotionFormer(this, Log); }
        public object CreateDrillingCycleFormer(TNCDrillingCycleType CycleType)
        {
            Log("CLD.CreateDrillingCycleFormer(" + CycleType + ")");
            return new DrillingCycle(this, CycleType, Log);
        }

        public void AddSpindleSpeedOnRPM(double RPM, int Range, bool Direction) { Log("CLD.AddSpindleSpeedOnRPM(" + Fmt.N(RPM) + ", " + Range + ", " + Direction + ")"); }
        public void AddSpindleOff() { Log("CLD.AddSpindleOff()"); }
        public void AddStop() { Log("CLD.AddStop()"); }
        public void AddOpStop() { Log("CLD.AddOpStop()"); }
        public void AddCoolant(bool OnOff, int PipeNumber) { Log("CLD.AddCoolant(" + OnOff + ", " + PipeNumber + ")"); }
        public void AddDelay(double Value) { Log("CLD.AddDelay(" + Fmt.N(Value) + ")"); }
        public void LoadTool(int ToolID) { Log("CLD.LoadTool(" + ToolID + ")"); }

        public void OpenMultiMotion(TNCGotoMode Mode) { Multi = new List<KeyValuePair<int, double>>(); Log("CLD.OpenMultiMotion(" + Mode + ")"); }
        public void AddMotion(int AxisIndex, double Value)
        {
            Log("CLD.AddMotion(" + AxisIndex + ", " + Fmt.N(Value) + ")");
            if (Multi != null) Multi.Add(new KeyValuePair<int, double>(AxisIndex, Value));
        }
        public void CloseMultiMotion()
        {
            Log("CLD.CloseMultiMotion()");
            foreach (var m in Multi ?? new List<KeyValuePair<int, double>>())
                if (m.Key >= 0 && m.Key < Axes.Length) Axes[m.Key] = m.Value;
            Multi = null;
        }
        public double GetAxisValue(int AxisIndex)
        {
            double v = AxisIndex >= 0 && AxisIndex < Axes.Length ? Axes[AxisIndex] : 0;
            Log("CLD.GetAxisValue(" + AxisIndex + ") -> " + Fmt.N(v));
            return v;
        }

        void MoveTo(TNC3DPoint P) { LastP = P; Axes[0] = P.X; Axes[1] = P.Y; Axes[2] = P.Z; Moved = true; }
        public void CutTo3d(TNC3DPoint P) { Log("CLD.CutTo3d" + Fmt.P(P)); MoveTo(P); }
        public void CutTo5d(TNC3DPoint P, TNC3DPoint N) { Log("CLD.CutTo5d" + Fmt.P(P) + " N" + Fmt.P(N)); MoveTo(P); LastN = N; }
        public void ArcTo2d(TNC3DPoint Pe, TNC3DPoint Pc, TNCPlaneType Plane, double R, bool CanBeFull)
        {
            Log("CLD.ArcTo2d(end" + Fmt.P(Pe) + ", centre" + Fmt.P(Pc) + ", " + Plane + ", R=" + Fmt.N(R) + ", full=" + CanBeFull + ")");
            MoveTo(Pe);
        }
        public void GetLastPosition(out TNC3DPoint P, out TNC3DPoint N) { P = LastP; N = LastN; Log("CLD.GetLastPosition -> " + Fmt.P(P) + " N" + Fmt.P(N)); }
        public bool WasMovement() { Log("CLD.WasMovement() -> " + Moved); return Moved; }
    }

    public class LinearMotionFormer : INCT_LinearMotionFormer
    {
        readonly CLData CLD;
        readonly Action<string> Log;
        readonly List<int> AxisIndexes = new List<int>();
        readonly Dictionary<int, double> Target = new Dictionary<int, double>();
        TNCGotoMode Mode = TNCGotoMode.gtmTooltip;
        bool clearGotoMode;
        public LinearMotionFormer(CLData cld, Action<string> log) { CLD = cld; Log = log; }

        public void InitBlock()
        {
            Log("LMF.InitBlock()");
            Target.Clear();
            if (clearGotoMode) Mode = TNCGotoMode.gtmTooltip;
        }
        public void ClearAxesIndexes() { AxisIndexes.Clear(); Log("LMF.ClearAxesIndexes()"); }
        public void InitAxisIndex(int Index) { AxisIndexes.Add(Index); Log("LMF.InitAxisIndex(" + Index + ")"); }
        public void SetAxisValue(bool Abs, int Index, double Value)
        {
            Log("LMF.SetAxisValue(" + (Abs ? "abs" : "inc") + ", " + Index + ", " + Fmt.N(Value) + ")");
            if (AxisIndexes.Contains(Index))
                Target[Index] = Abs ? Value : CLD.Axes[Index] + Value;
        }
        public void SetGotoMode(TNCGotoMode Mode) { this.Mode = Mode; Log("LMF.SetGotoMode(" + Mode + ")"); }
        public bool ClearGotoMode { get { return clearGotoMode; } set { clearGotoMode = value; Log("LMF.ClearGotoMode = " + value); } }
        public void MakeWorkpath()
        {
            foreach (var t in Target) CLD.Axes[t.Key] = t.Value;
            Log("LMF.MakeWorkpath() " + Mode + " [" + string.Join(" ", AxisIndexes.Select(i => Equipment.Axes[i] + "=" + Fmt.N(CLD.Axes[i]))) + "]");
        }
    }

    public class CircularMotionFormer : INCT_CircularMotionFormer
    {
        readonly CLData CLD;
        readonly Action<string> Log;
        readonly double[] End = new double[3];
        readonly double[] Centre = new double[3];
        TNCCircularMode Mode;
        double? Radius;
        public CircularMotionFormer(CLData cld, Action<string> log) { CLD = cld; Log = log; }

        public void InitBlock() { Log("CMF.InitBlock()"); Array.Copy(CLD.Axes, End, 3); }
        public void InitCenterPoint() { Log("CMF.InitCenterPoint()"); Array.Copy(CLD.Axes, Centre, 3); Radius = null; }
        public void SetMode(TNCCircularMode Mode) { this.Mode = Mode; Log("CMF.SetMode(" + Mode + ")"); }
        public void SetEndPoint(bool Abs, TNCAxisType AxisType, double Value)
        {
            Log("CMF.SetEndPoint(" + (Abs ? "abs" : "inc") + ", " + AxisType + ", " + Fmt.N(Value) + ")");
            int i = (int)AxisType - 1;
            End[i] = Abs ? Value : CLD.Axes[i] + Value;
        }
        public void SetCenterPoint(bool Abs, TNCAxisType AxisType, double Value)
        {
            Log("CMF.SetCenterPoint(" + (Abs ? "abs" : "inc") + ", " + AxisType + ", " + Fmt.N(Value) + ")");
            int i = (int)AxisType - 1;
            Centre[i] = Abs ? Value : CLD.Axes[i] + Value;
        }
        public void SetRadius(double Value) { Radius = Value; Log("CMF.SetRadius(" + Fmt.N(Value) + ")"); }
        public void MakeWorkpath(TNCPlaneType LastPlane)
        {
            Array.Copy(End, CLD.Axes, 3);
            Log("CMF.MakeWorkpath(" + LastPlane + ") " + Mode + " end(" + string.Join(",", End.Select(Fmt.N)) + ")" + (Radius.HasValue ? " R=" + Fmt.N(Radius.Value) : " centre(" + string.Join(",", Centre.Select(Fmt.N)) + ")"));
        }
    }

    /// <summary>
    /// A drilling cycle former: it takes its parameters one after another, in the order its cycle
    /// type lists them, and FreeParams names the next one still unset.
    /// </summary>
    public class DrillingCycle : INCT_TNC_DrillingCycle
    {
        static readonly _TNC_CYCLE_FREE_PARAMS_[] SimpleOrder = { _TNC_CYCLE_FREE_PARAMS_.fpClearPlaneLevel, _TNC_CYCLE_FREE_PARAMS_.fpFinalLevel, _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeLevel, _TNC_CYCLE_FREE_PARAMS_.fpExtractSpeed };
        static readonly _TNC_CYCLE_FREE_PARAMS_[] ShiftOrder = { _TNC_CYCLE_FREE_PARAMS_.fpClearPlaneLevel, _TNC_CYCLE_FREE_PARAMS_.fpFinalLevel, _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeChip, _TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeLevel, _TNC_CYCLE_FREE_PARAMS_.fpExtractSpeed };
        readonly Action<string> Log;
        readonly _TNC_CYCLE_FREE_PARAMS_[] Order;
        readonly CLData CLD;
        _TNC_CYCLE_FREE_PARAMS_ Set;
        double clear, final, dwChip, dwLevel, extract;

        public DrillingCycle(CLData cld, TNCDrillingCycleType type, Action<string> log)
        {
            CLD = cld; Log = log;
            Order = type == TNCDrillingCycleType.dctSimple ? SimpleOrder : ShiftOrder;
        }

        public _TNC_CYCLE_FREE_PARAMS_ FreeParams { get { return Order.FirstOrDefault(p => (Set & p) == 0); } }
        double Put(_TNC_CYCLE_FREE_PARAMS_ p, double v) { Set |= p; Log("DC." + p.ToString().Substring(2) + " = " + Fmt.N(v)); return v; }
        public double ClearPlaneLevel { get { return clear; } set { clear = Put(_TNC_CYCLE_FREE_PARAMS_.fpClearPlaneLevel, value); } }
        public double FinalLevel { get { return final; } set { final = Put(_TNC_CYCLE_FREE_PARAMS_.fpFinalLevel, value); } }
        public double DwellingTimeChip { get { return dwChip; } set { dwChip = Put(_TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeChip, value); } }
        public double DwellingTimeLevel { get { return dwLevel; } set { dwLevel = Put(_TNC_CYCLE_FREE_PARAMS_.fpDwellingTimeLevel, value); } }
        public double ExtractSpeed { get { return extract; } set { extract = Put(_TNC_CYCLE_FREE_PARAMS_.fpExtractSpeed, value); } }
        public TNCPlaneType PlaneType { get { return CLD.Plane; } }
    }
}
