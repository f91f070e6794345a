/*
 * Builds and serves the fixed register table. Fill adds one TRegister per supported register, with
 * its number format and allowed values, and binds it to a TInterpreter handler through IP. The
 * host reads the table through Count and the indexer. RunCommand sends an incoming register to its
 * handler by Name, not Addr. Because of that, several entries can share the address G and still
 * reach different handlers, while names must stay distinct.
 */
using System.Collections.Generic;
using FentaDor;

namespace sample_geom_5x
{
    public class TRegisterList : INCT_RegisterList
    {
        /// <summary>
        /// The insertion order in Fill is the index order that the indexer exposes.
        /// </summary>
        List<TRegister> Items = new List<TRegister>();

        /// <summary>
        /// Target of every handler delegate; it must be set before Fill runs.
        /// </summary>
        public TInterpreter IP;

        public int Count { get { return Items.Count; } }
        /// <summary>
        /// An index outside 0 to Count-1 throws from the underlying List.
        /// </summary>
        public INCT_Register this[int index] { get { return Items[index]; } }

    
        /// <summary>
        /// Wraps the value array in a TRegisterValues, where null leaves it empty, and appends the
        /// definition at the end of the table.
        /// </summary>
        void Add(string Addr,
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
            TRegisterValues V = new TRegisterValues();
            V.Add(Values);
            Items.Add(new TRegister { Addr = Addr, 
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
                                      Values = V,
                                      Modal = Modal,
                                      Cmd = Cmd });
        }
        public void Fill()
        {
            // N has no handler, so RunCommand skips block numbers.
            Add("N", "", "BlockNum", "BlockNumber", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 4, 0, false, false, TNCValueAvailType.vatValue, null, false,                null);
            // The modal G registers allow only their listed values: 0 to 3 here, 90 and 91, 17 to
            // 19.
            Add("G", "", "INTERP", "Linear and circular interpolation", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, true, false, TNCValueAvailType.vatValue, new double[] { 0, 1, 2, 3 }, true, new Command(IP.CmdInterpolation));
            Add("G", "", "GAbsInc", "Absolute/Incremental dimension mode", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 90, 91 }, true, new Command(IP.CmdAbsDimMode));
            Add("G", "", "PLANE", "Plane Selection", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 17, 18, 19 }, true, new Command(IP.CmdSetPlane));
            // Not modal, so COORDSYS applies only to the block that carries 53.
            Add("G", "", "COORDSYS", "Coordinate system", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 53 }, false, new Command(IP.CmdCoordSys));
            // Coordinates allow a minus sign and always have a point, with up to 5 digits before
            // it and 3 after.
            Add("X", "", "X", "X axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdAxisMove));
            Add("Y", "", "Y", "Y axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdAxisMove));
            Add("Z", "", "Z", "Z axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdAxisMove));
            // TRAORI and TRAFOOF take no value, only the address, with zero digits on each side.
            Add("TRAORI", "", "MultAxOn", "Multi axes mode On", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 0, 0, false, false, TNCValueAvailType.vatOnlyAddr, null, false, new Command(IP.CmdMultaxOn));
            Add("TRAFOOF", "", "MultAxOff", "Multi axes mode Off", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 0, 0, false, false, TNCValueAvailType.vatOnlyAddr, null, false, new Command(IP.CmdMultaxOff));
            Add("A3", "", "A3", "A3 axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdToolDir));
            Add("B3", "", "B3", "B3 axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdToolDir));
            Add("C3", "", "C3", "C3 axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdToolDir));
            // I, J and K carry the names XC, YC and ZC, which TInterpreter.AxisC_ByReg matches.
            Add("I", "", "XC", "Arc center modifier for X axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcCenter));
            Add("J", "", "YC", "Arc center modifier for Y axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcCenter));
            Add("K", "", "ZC", "Arc center modifier for Z axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcCenter));
            Add("R", "", "RC", "Arc radius designation", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcRadius));
            Add("F", "", "FEED", "Feedrate", TNCSign.sgnNoSign, TNCPoint.pntPoint, 4, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdFeedrate));
        }
        /// <summary>
        /// Returns the first entry whose Name matches, or null if none does.
        /// </summary>
        public TRegister Find(string Name)
        {
            return Items.Find((TRegister It) => { return It.Name == Name; });
        }
        /// <summary>
        /// A register that has no entry, or an entry without a handler, is skipped silently.
        /// </summary>
        public void RunCommand(INCT_BaseReg BR)
        {
            TRegister Reg = Find(BR.Name);
            if ((Reg != null) && (Reg.Cmd != null))
            {
                Reg.Cmd(BR);
            }
        }
    }
}
