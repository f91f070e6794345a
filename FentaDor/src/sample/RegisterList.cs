/*
 * Defines the register table the interpreter exposes and routes executed registers to TInterpreter
 * handlers. Fill adds one TRegister per register form, each holding its sign, point and zero
 * settings, an optional list of accepted values and a Cmd delegate bound to the owning
 * TInterpreter. RunCommand later finds the entry by the executed register's Name and invokes that
 * delegate. TRegisterValues wraps the accepted values as a read-only indexed list.
 */
namespace sample
{
    using System.Collections.Generic;
    using FentaDor;
    using BrabeNex;
    using TallaRex;


    public class TRegisterList : INCT_RegisterList
    {
        private List<TRegister> Items = new List<TRegister>();

        /// <summary>
        /// Must be set before Fill, because Fill binds each Cmd delegate to this instance's
        /// methods.
        /// </summary>
        public TInterpreter IP;

        public int Count
        {
            get { return Items.Count; }
        }

        public INCT_Register this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>
        /// Copies every argument into a new TRegister; Values is wrapped in a TRegisterValues, so a
        /// null array gives an empty value list.
        /// </summary>
        private void Add(string Addr, string Id, string Name, string Comment, TNCSign Sign, TNCPoint Point, int BeforePoint, int AfterPoint, bool LeadingZeros, bool TrailingZeroes, TNCValueAvailType ValueAvail, double[] Values, bool Modal, Command Cmd)
        {
            var V = new TRegisterValues();
            V.Add(Values);
            var R = new TRegister();
            R.Addr = Addr;
            R.Id = Id;
            R.Name = Name;
            R.Comment = Comment;
            R.Sign = Sign;
            R.Point = Point;
            R.BeforePoint = BeforePoint;
            R.AfterPoint = AfterPoint;
            R.LeadingZeros = LeadingZeros;
            R.TrailingZeroes = TrailingZeroes;
            R.ValueAvail = ValueAvail;
            R.Values = V;
            R.Modal = Modal;
            R.Cmd = Cmd;
            Items.Add(R);
        }

        public void Fill()
        {
            // N has no Cmd, so RunCommand does nothing for it. The four G entries share an address
            // and differ by Name and by their value lists (0 to 3, 90/91, 17 to 19, 53).
            Add("N", "", "BlockNum", "BlockNumber", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 4, 0, false, false, TNCValueAvailType.vatValue, null, false, null);
            // Names, not addresses, are what RunCommand and the axis lookups match on, so names
            // such as X, Y, Z, XC, YC and ZC must stay in step with TInterpreter.
            Add("G", "", "INTERP", "Linear and circular interpolation", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, true, false, TNCValueAvailType.vatValue, new double[] { 0, 1, 2, 3 }, true, IP.CmdInterpolation);
            Add("G", "", "GAbsInc", "Absolute/Incremental dimension mode", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 90, 91 }, true, IP.CmdAbsDimMode);
            Add("G", "", "PLANE", "Plane Selection", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 17, 18, 19 }, true, IP.CmdSetPlane);
            Add("G", "", "COORDSYS", "Coordinate system", TNCSign.sgnNoSign, TNCPoint.pntPoint, 2, 1, false, false, TNCValueAvailType.vatValue, new double[] { 53 }, false, IP.CmdCoordSys);
            // Only the X to C entries get a non-empty Id; InitAxes skips registers whose Id is
            // empty when it builds the axis map.
            Add("X", "X", "X", "X axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdAxisMove);
            Add("Y", "Y", "Y", "Y axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdAxisMove);
            Add("Z", "Z", "Z", "Z axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdAxisMove);
            Add("A", "A", "A", "Indexing axis, used about the X axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdAxisMove);
            Add("B", "B", "B", "Rotary or Indexing axis, used about the Y axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdAxisMove);
            Add("C", "C", "C", "Rotary or Indexing axis, used about the Z axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdAxisMove);
            // I, J and K are named XC, YC and ZC, the names AxisC_ByReg maps to axis types.
            Add("I", "", "XC", "Arc center modifier for X axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdArcCenter);
            Add("J", "", "YC", "Arc center modifier for Y axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdArcCenter);
            Add("K", "", "ZC", "Arc center modifier for Z axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdArcCenter);
            Add("R", "", "RC", "Arc radius designation", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdArcRadius);
            // F hands its value to CmdFeedrate, which may store it without output.
            Add("F", "", "FEED", "Feedrate", TNCSign.sgnNoSign, TNCPoint.pntPoint, 4, 3, false, false, TNCValueAvailType.vatValue, null, false, IP.CmdFeedrate);
        }

        public TRegister Find(string Name)
        {
            return Items.Find(It => It.Name == Name);
        }

        /// <summary>
        /// Matches by Name, so with duplicate names only the first entry's Cmd runs; a register
        /// with no entry or no Cmd is ignored.
        /// </summary>
        public void RunCommand(INCT_BaseReg BR)
        {
            var Reg = Find(BR.Name);
            if (Reg != null)
                if (Reg.Cmd != null)
                    Reg.Cmd(BR);
        }
    }

    /// <summary>
    /// Data holder exposed through INCT_Register; every field is set by TRegisterList.Add.
    /// </summary>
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
        /// <summary>
        /// Handler RunCommand invokes with the executed register; when null, nothing runs.
        /// </summary>
        public Command Cmd { get; set; }
    }

    public class TRegisterValues : INCT_RegisterValues
    {
        private List<double> Items = new List<double>();

        public int Count
        {
            get { return Items.Count; }
        }

        public double this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>
        /// A null array adds nothing.
        /// </summary>
        public void Add(double[] Values)
        {
            if (Values != null)
                Items.AddRange(Values);
        }

        /// <summary>
        /// Explicit interface indexer forwarding to the public one, so both views read the same
        /// list.
        /// </summary>
        double INCT_RegisterValues.this[int n]
        {
            get
            {
                return this[n];
            }
        }
    }
}
