/*
 * Holds the register descriptions exposed to the host and routes executed registers to
 * TInterpreter's handlers. Fill must run after IP is set, because each entry is created with a
 * Command delegate bound to that interpreter. RunCommand later looks a register up by Name and
 * invokes its Cmd. Count and the indexer expose the list in insertion order.
 */
using System.Collections.Generic;
using FentaDor;
using BrabeNex;

namespace sample_geom
{
  public class TRegisterList : INCT_RegisterList
  {
    private List<TRegister> Items = new List<TRegister>();
    /// <summary>
    /// Owning interpreter, set by the TInterpreter constructor before Fill.
    /// </summary>
    public TInterpreter IP;

    #region INCT_RegisterList Members

    public int Count
    {
      get { return Items.Count; }
    }

    public INCT_Register this[int index]
    {
      get { return Items[index]; }
    }

    #endregion

    /// <summary>
    /// Copies the value array into a new TRegisterValues, where a null array yields an empty list,
    /// and appends the register. Duplicate Addr values are allowed; the Fill entries differ by
    /// Name.
    /// </summary>
    void Add(string Addr, string Id, string Name, string Comment,
      TNCSign Sign, TNCPoint Point, int BeforePoint, int AfterPoint,
      bool LeadingZeros, bool TrailingZeroes, TNCValueAvailType ValueAvail,
      double[] Values, bool Modal, Command Cmd)
    {
      TRegisterValues Vals = new TRegisterValues();
      Vals.Add(Values);

      TRegister R = new TRegister();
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
      R.Values = Vals;
      R.Modal = Modal;
      R.Cmd = Cmd;
      Items.Add(R);
    }

    public void Fill()
    {
      // BlockNum has no Cmd, so RunCommand ignores it.
      Add("N", "", "BlockNum", "BlockNumber", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 4, 0, false, false, TNCValueAvailType.vatValue, null, false, null);
      // The four G registers share Addr "G" and carry disjoint value lists: 0 to 3, 90 and 91, 17
      // to 19, and 53.
      Add("G", "", "INTERP", "Linear and circular interpolation", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, true, false, TNCValueAvailType.vatValue, new double[] { 0, 1, 2, 3 }, true, new Command(IP.CmdInterpolation));
      Add("G", "", "GAbsInc", "Absolute/Incremental dimension mode", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 90, 91 }, true, new Command(IP.CmdAbsDimMode));
      Add("G", "", "PLANE", "Plane Selection", TNCSign.sgnNoSign, TNCPoint.pntNoPoint, 2, 0, false, false, TNCValueAvailType.vatValue, new double[] { 17, 18, 19 }, true, new Command(IP.CmdSetPlane));
      Add("G", "", "COORDSYS", "Coordinate system", TNCSign.sgnNoSign, TNCPoint.pntOnlyPointIfRealFraction, 2, 1, false, false, TNCValueAvailType.vatValue, new double[] { 53 }, false, new Command(IP.CmdCoordSys));
      // X, Y and Z all go to CmdAxisMove, which picks the axis from the Name.
      Add("X", "X", "X", "X axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdAxisMove));
      Add("Y", "Y", "Y", "Y axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdAxisMove));
      Add("Z", "Z", "Z", "Z axis coordinate value", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdAxisMove));
      // I, J, K are named XC, YC, ZC, the names CmdArcCenter maps to axes; R and F go to the
      // radius and feed handlers.
      Add("I", "", "XC", "Arc center modifier for X axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcCenter));
      Add("J", "", "YC", "Arc center modifier for Y axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcCenter));
      Add("K", "", "ZC", "Arc center modifier for Z axis", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcCenter));
      Add("R", "", "RC", "Arc radius designation", TNCSign.sgnMinus, TNCPoint.pntAlwaysPoint, 5, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdArcRadius));
      Add("F", "", "FEED", "Feedrate", TNCSign.sgnNoSign, TNCPoint.pntPoint, 4, 3, false, false, TNCValueAvailType.vatValue, null, false, new Command(IP.CmdFeedrate));
    }

    /// <summary>
    /// Returns the first register with this exact, case-sensitive Name, or null when none matches.
    /// </summary>
    public TRegister Find(string Name)
    {
      return Items.Find(delegate (TRegister It)
      {
        return It.Name == Name;
      });
    }

    /// <summary>
    /// Names without an entry, and entries without a Cmd such as BlockNum, are skipped without
    /// error.
    /// </summary>
    public void RunCommand(INCT_BaseReg BR)
    {
      TRegister R = Find(BR.Name);
      if (R != null && R.Cmd != null)
        R.Cmd(BR);
    }
  }
}
