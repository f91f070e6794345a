/*
 * Models an arc motion through a middle point to an end point, where each point carries its own
 * list of extra axes. CLDMultiArcCommand builds both CLDMultiArcPoint objects in its constructor,
 * and each point builds one TCLDMultiArcAxis per axis. Points and axes keep only the command and
 * their index, and read the command's CLD array at each access. End point data sits in slots 1 to
 * 7 and 15, the middle point in slots 8 to 14 and 16. Slots 17 and 18 count their axes, and the
 * axes' id/value pairs start at slot 19, end point pairs first. Center, radius, angle and time
 * come from named fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PritaRex.SCPostprocessor;
using PritaRex.VecMatrLib;
using PritaRex.STDefLib;

namespace PritaRex.InpCore
{
  /// <summary>
  /// One extra axis of a multi-arc point, stored in the CLD array as an id slot followed by a value
  /// slot.
  /// </summary>
  public class TCLDMultiArcAxis : CLDMultiMotionAxis
  {
    protected CLDMultiArcCommand fCmd;
    protected int fIndex;
    /// <summary>
    /// Slot where this point's id/value pairs begin.
    /// </summary>
    protected int fStartAxisIndex;

    public TCLDMultiArcAxis(CLDMultiArcCommand Cmd, bool IsEndPoint, int Index)
    {
      fCmd = Cmd;
      fIndex = Index;
      if (IsEndPoint)
      {
        fStartAxisIndex = 19;
      }
      else
      {
        // Middle point pairs follow all end point pairs; with 3 end point axes in slot 17, they
        // start at 19 + 2 × 3 = 25.
        fStartAxisIndex = 19 + 2 * (int)fCmd.CLD[17];
      }
    }

    public override string ID
    {
      get
      {
        return fCmd.GetAxisID(this.IntID);
      }
    }

    public override int IntID
    {
      get
      {
        // Pair i sits at start + 2i, with its value in the next slot; end point axis 1 reads its
        // id from slot 21 and its value from slot 22.
        return (int)fCmd.CLD[fIndex * 2 + fStartAxisIndex];
      }
    }

    public override double Value
    {
      get
      {
        return fCmd.CLD[fIndex * 2 + fStartAxisIndex + 1];
      }
    }
  }

  /// <summary>
  /// One of the arc's two points, giving its position, rotation, state flags and axes from the
  /// slots picked by the end point flag.
  /// </summary>
  public class CLDMultiArcPoint : ICLDMultiArcPoint, ICLDMultiMotionAxesIndexer, ICLDMultiAxisArray, IEnumerable
  {
    private CLDMultiArcCommand fCmd;
    private bool fIsEndPoint;
    private TCLDMultiArcAxis[] fAxes;

    public CLDMultiArcPoint(CLDMultiArcCommand Cmd, bool IsEndPoint)
    {
      fCmd = Cmd;
      fIsEndPoint = IsEndPoint;
      //создадим oси
      int cnt;
      if (IsEndPoint)
      {
        // The axis count is read only here, so the axes array keeps the size it had at
        // construction.
        cnt = (int)fCmd.CLD[17];
      }
      else
      {
        cnt = (int)fCmd.CLD[18];
      }
      fAxes = new TCLDMultiArcAxis[cnt];
      for (int i = 0; i < cnt; i++)
      {
        fAxes[i] = new TCLDMultiArcAxis(Cmd, IsEndPoint, i);
      }
    }

    public TInp3DPoint P
    {
      get
      {
        if (fIsEndPoint)
        {
          return new TInp3DPoint(fCmd.CLD[1], fCmd.CLD[2], fCmd.CLD[3]);
        }
        else
        {
          return new TInp3DPoint(fCmd.CLD[8], fCmd.CLD[9], fCmd.CLD[10]);
        }
      }
    }

    public TInpRotation N
    {
      get
      {
        if (fIsEndPoint)
        {
          return new TInpRotation(fCmd.CLD[4], fCmd.CLD[5], fCmd.CLD[6], fCmd.CLD[7]);
        }
        else
        {
          return new TInpRotation(fCmd.CLD[11], fCmd.CLD[12], fCmd.CLD[13], fCmd.CLD[14]);
        }
      }
    }

    public BitArray MSFlags
    {
      get
      {
        // The flag word is truncated to int and wrapped in a one-element array, giving a 32-bit
        // BitArray whose bit 0 is the word's lowest bit.
        int[] fs = new int[1];
        if (fIsEndPoint)
        {
          fs[0] = (int)fCmd.CLD[15];
        }
        else
        {
          fs[0] = (int)fCmd.CLD[16];
        }
        return new BitArray(fs);
      }
    }

    #region ICLDMultiMotionAxesIndexer members

    public int AxesCount
    {
      get
      {
        return fAxes.Length;
      }
    }

    public ICLDMultiMotionAxesIndexer Axis
    {
      get
      {
        return this;
      }
    }

    public IEnumerator GetEnumerator()
    {
      return new MultiMotionAxesEnumerator(this);
    }

    public IEnumerable Axes
    {
      get
      {
        return this;
      }
    }

    /// <summary>
    /// Linear search using STDef.SameText that returns the first match or -1, so a duplicate id
    /// resolves to the earliest axis.
    /// </summary>
    private int IndexOfAxisID(string ID)
    {
      for (int i = 0; i < fAxes.Length; i++)
      {
        if (STDef.SameText(fAxes[i].ID, ID)) return i;
      }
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
        if ((Index >= 0) && (Index < fAxes.Length))
        {
          return fAxes[Index];
        }
        // An out-of-range index is logged with the command name and yields null instead of
        // throwing.
        Log.Error(String.Format("{0}: axis index '{1}' out of bounds.", fCmd.Name, Index));
        return null;
      }
    }

    CLDMultiMotionAxis ICLDMultiMotionAxesIndexer.this[string ID]
    {
      get
      {
        // An unknown id yields null without logging, unlike the integer indexer.
        int i = IndexOfAxisID(ID);
        if (i >= 0)
        {
          return fAxes[i];
        }
        else
        {
          return null;
        }
      }
    }

    //Implementations of specified axes
    public CLDMultiMotionAxis X
    {
      // Each named axis looks up a fixed id string through the string indexer, so it returns null
      // when the point has no such axis.
      get
      {
        return this.Axis["AxisXPos"];
      }
    }
    
    public CLDMultiMotionAxis Y
    {
      get
      {
        return this.Axis["AxisYPos"];
      }
    }

    public CLDMultiMotionAxis Z
    {
      get
      {
        return this.Axis["AxisZPos"];
      }
    }

    public CLDMultiMotionAxis A
    {
      get
      {
        return this.Axis["AxisAPos"];
      }
    }

    public CLDMultiMotionAxis B
    {
      get
      {
        return this.Axis["AxisBPos"];
      }
    }

    public CLDMultiMotionAxis C
    {
      get
      {
        return this.Axis["AxisCPos"];
      }
    }

    public CLDMultiMotionAxis C1
    {
      get
      {
        return this.Axis["AxisC1Pos"];
      }
    }

    public CLDMultiMotionAxis C2
    {
      get
      {
        return this.Axis["AxisC2Pos"];
      }
    }

    public CLDMultiMotionAxis A1
    {
      get
      {
        return this.Axis["AxisA1Pos"];
      }
    }

    public CLDMultiMotionAxis A2
    {
      get
      {
        return this.Axis["AxisA2Pos"];
      }
    }

    public CLDMultiMotionAxis A3
    {
      get
      {
        return this.Axis["AxisA3Pos"];
      }
    }

    public CLDMultiMotionAxis A4
    {
      get
      {
        return this.Axis["AxisA4Pos"];
      }
    }

    public CLDMultiMotionAxis A5
    {
      get
      {
        return this.Axis["AxisA5Pos"];
      }
    }

    public CLDMultiMotionAxis A6
    {
      get
      {
        return this.Axis["AxisA6Pos"];
      }
    }

    public CLDMultiMotionAxis E1
    {
      get
      {
        return this.Axis["ExtAxis1Pos"];
      }
    }

    public CLDMultiMotionAxis E2
    {
      get
      {
        return this.Axis["ExtAxis2Pos"];
      }
    }

    public CLDMultiMotionAxis E3
    {
      get
      {
        return this.Axis["ExtAxis3Pos"];
      }
    }
    #endregion
  }

  /// <summary>
  /// Arc motion command; both points are created in the constructor, so their axis counts come from
  /// slots 17 and 18 as they stand at that moment.
  /// </summary>
  public class CLDMultiArcCommand : CLDMotionCommand, ICLDMultiArcCommand
  {
    private CLDMultiArcPoint fMidP;
    private CLDMultiArcPoint fEndP;

    public CLDMultiArcCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
      fMidP = new CLDMultiArcPoint(this, false);
      fEndP = new CLDMultiArcPoint(this, true);
    }

    /// <summary>
    /// The end point handed to the base class is the end point's position, slots 1 to 3.
    /// </summary>
    protected override TInp3DPoint GetEP()
    {
      return fEndP.P;
    }

    public ICLDMultiArcPoint EndP
    {
      get
      {
        return fEndP;
      }
    }

    public ICLDMultiArcPoint MidP
    {
      get
      {
        return fMidP;
      }
    }

    public double Time
    {
      get
      {
        return Flt["Time"];
      }
    }

    public TInp5DPoint Center
    {
      get
      {
        return new TInp5DPoint(Flt["Pc.X"], Flt["Pc.Y"], Flt["Pc.Z"], Flt["Pc.NX"], Flt["Pc.NY"], Flt["Pc.NZ"]);
      }
    }

    public double R
    {
      get
      {
        return Flt["R"];
      }
    }

    public double Ang
    {
      get
      {
        return Flt["Ang"];
      }
    }

    public override void SaveToWatch(ISTGeWatch gw)
    {
      // The watch object name joins the command index and name with an underscore; index 12 gives
      // "12_" followed by the name.
      gw.OpenObject(Index.ToString() + @"_" + Name);
      try
      {
        // The arc curve needs the previous motion's end point as its start, so it is drawn only
        // when one exists; the points, normal arrow and radius are written either way.
        ICLDMotionCommand pm = PrevMotion;
        if (pm != null)
        {
          gw.StartCurve3d(pm.EP);
          gw.ArcTo3d(MidP.P, EndP.P);
          gw.StopCurve3d(false);
        }
        gw.Point3d(EndP.P, "EndPoint");
        gw.Point3d(MidP.P, "MiddlePoint");
        TInp5DPoint cp = Center;
        gw.Point3d(cp.P, "CenterPoint");
        gw.Arrow3d(cp.P.X, cp.P.Y, cp.P.Z, cp.N.X, cp.N.Y, cp.N.Z, "PlaneNormal");
        gw.SetProperty("Radius", R);
      }
      finally
      {
        // CloseObject runs in finally, so the watch object is closed even if drawing throws.
        gw.CloseObject();
      }
    }

  }
}
