using System;
using System.Collections;
using PritaRex.SCPostprocessor;
using PritaRex.STDefLib;
using PritaRex.VecMatrLib;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Base of every command that moves the tool. A subclass gives the end point through GetEP; a
  /// motion without orientation, machine-state or time data reports a zero rotation, no flags and
  /// a time of 0.
  /// </summary>
  public abstract class CLDMotionCommand : CLDCommand, ICLDMotionCommand, ISTGeWatchable
  {
    public CLDMotionCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    protected abstract TInp3DPoint GetEP();

    public TInp3DPoint EP { get => GetEP(); }

    public virtual TInpRotation EN { get => new TInpRotation(); }

    public virtual BitArray MSFlags { get => new BitArray(32); }

    public virtual double Time { get => 0; }

    /// <summary>
    /// Draws the move from the end point of the previous motion, or only the end point when there
    /// is none.
    /// </summary>
    public virtual void SaveToWatch(ISTGeWatch gw)
    {
      gw.OpenObject(Index.ToString() + @"_" + Name);
      try
      {
        ICLDMotionCommand pm = PrevMotion;
        if (pm != null)
        {
          gw.StartCurve3d(pm.EP);
          gw.CutTo3d(EP);
          gw.StopCurve3d(false);
        }
        gw.Point3d(EP, "EndPoint");
      }
      finally
      {
        gw.CloseObject();
      }
    }
  }

  /// <summary>
  /// One axis of a multi-axis motion, read as an (ID code, value) pair of the CLD array. The
  /// pairs follow the axis count, the way the end point of a multi-axis arc stores them.
  /// </summary>
  public class TCLDMultiMotionAxis : CLDMultiMotionAxis
  {
    protected CLDMultiMotionCommand fCmd;
    protected int fIndex;

    public TCLDMultiMotionAxis(CLDMultiMotionCommand Cmd, int Index)
    {
      fCmd = Cmd;
      fIndex = Index;
    }

    /// <summary>
    /// CLD index of the first pair.
    /// </summary>
    protected virtual int StartAxisIndex { get => fCmd.AxesCountIndex + 1; }

    public override int IntID { get => (int)fCmd.CLD[StartAxisIndex + fIndex * 2]; }

    public override string ID { get => fCmd.GetAxisID(IntID); }

    public override double Value { get => fCmd.CLD[StartAxisIndex + fIndex * 2 + 1]; }
  }

  /// <summary>
  /// Axis of an origin command: its pairs follow the origin's own values CLD[1..23] and the axis
  /// count in CLD[24].
  /// </summary>
  public class TCLDOriginAxis : TCLDMultiMotionAxis
  {
    public TCLDOriginAxis(CLDMultiMotionCommand Cmd, int Index)
      : base(Cmd, Index)
    {
    }
  }

  /// <summary>
  /// Motion to a multi-axis position. The CLD array holds the point like the end point of a
  /// multi-axis arc: P in CLD[1..3], the rotation in CLD[4..7], the machine-state flags in CLD[8],
  /// the axis count in CLD[AxesCountIndex] and then one (ID code, value) pair per axis. The axes
  /// are built on first use by CreateAxis.
  /// </summary>
  public class CLDMultiMotionCommand : CLDMotionCommand, ICLDMultiAxisArray, ICLDMultiMotionAxesIndexer, IEnumerable
  {
    private TCLDMultiMotionAxis[] fAxes;

    public CLDMultiMotionCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    protected virtual TCLDMultiMotionAxis CreateAxis(CLDMultiMotionCommand Cmd, int Index)
    {
      return new TCLDMultiMotionAxis(Cmd, Index);
    }

    /// <summary>
    /// CLD index of the axis count: 9 after the point, 24 after the values of an origin.
    /// </summary>
    public int AxesCountIndex { get => (this is CLDOriginCommand) ? 24 : 9; }

    protected override TInp3DPoint GetEP()
    {
      return new TInp3DPoint(CLD[1], CLD[2], CLD[3]);
    }

    public override TInpRotation EN { get => new TInpRotation(CLD[4], CLD[5], CLD[6], CLD[7]); }

    public override BitArray MSFlags { get => new BitArray(new int[] { (int)CLD[8] }); }

    private TCLDMultiMotionAxis[] GetAxes()
    {
      if (fAxes == null)
      {
        int cnt = (int)CLD[AxesCountIndex];
        if (cnt < 0)
          cnt = 0;
        fAxes = new TCLDMultiMotionAxis[cnt];
        for (int i = 0; i < cnt; i++)
          fAxes[i] = CreateAxis(this, i);
      }
      return fAxes;
    }

    public int AxesCount { get => GetAxes().Length; }

    public ICLDMultiMotionAxesIndexer Axis { get => this; }

    public IEnumerable Axes { get => this; }

    public IEnumerator GetEnumerator()
    {
      return new MultiMotionAxesEnumerator(this);
    }

    private int IndexOfAxisID(string ID)
    {
      TCLDMultiMotionAxis[] axes = GetAxes();
      for (int i = 0; i < axes.Length; i++)
        if (STDef.SameText(axes[i].ID, ID))
          return i;
      return -1;
    }

    public bool HasAxis(string ID)
    {
      return IndexOfAxisID(ID) >= 0;
    }

    CLDMultiMotionAxis ICLDMultiMotionAxesIndexer.this[int Index]
    {
      get
      {
        TCLDMultiMotionAxis[] axes = GetAxes();
        if ((Index >= 0) && (Index < axes.Length))
          return axes[Index];
        Log.Error(String.Format("{0}: axis index '{1}' out of bounds.", Name, Index));
        return null;
      }
    }

    CLDMultiMotionAxis ICLDMultiMotionAxesIndexer.this[string ID]
    {
      get
      {
        int i = IndexOfAxisID(ID);
        return (i >= 0) ? GetAxes()[i] : null;
      }
    }

    public CLDMultiMotionAxis X { get => Axis["AxisXPos"]; }
    public CLDMultiMotionAxis Y { get => Axis["AxisYPos"]; }
    public CLDMultiMotionAxis Z { get => Axis["AxisZPos"]; }
    public CLDMultiMotionAxis A { get => Axis["AxisAPos"]; }
    public CLDMultiMotionAxis B { get => Axis["AxisBPos"]; }
    public CLDMultiMotionAxis C { get => Axis["AxisCPos"]; }
    public CLDMultiMotionAxis C1 { get => Axis["AxisC1Pos"]; }
    public CLDMultiMotionAxis C2 { get => Axis["AxisC2Pos"]; }
    public CLDMultiMotionAxis A1 { get => Axis["AxisA1Pos"]; }
    public CLDMultiMotionAxis A2 { get => Axis["AxisA2Pos"]; }
    public CLDMultiMotionAxis A3 { get => Axis["AxisA3Pos"]; }
    public CLDMultiMotionAxis A4 { get => Axis["AxisA4Pos"]; }
    public CLDMultiMotionAxis A5 { get => Axis["AxisA5Pos"]; }
    public CLDMultiMotionAxis A6 { get => Axis["AxisA6Pos"]; }
    public CLDMultiMotionAxis E1 { get => Axis["ExtAxis1Pos"]; }
    public CLDMultiMotionAxis E2 { get => Axis["ExtAxis2Pos"]; }
    public CLDMultiMotionAxis E3 { get => Axis["ExtAxis3Pos"]; }
  }
}
