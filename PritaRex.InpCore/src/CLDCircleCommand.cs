using System;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Arc move. Like the multi-axis arc, the end point is CLD[1..3] and the arc values are the
  /// command's named parameters, read under the member's own name (points as "Name.X/Y/Z").
  /// </summary>
  public class CLDCircleCommand : CLDMotionCommand, ICLDCircleCommand
  {
    public CLDCircleCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    protected override TInp3DPoint GetEP()
    {
      return new TInp3DPoint(CLD[1], CLD[2], CLD[3]);
    }

    private TInp3DPoint GetPoint(string Name)
    {
      return new TInp3DPoint(Flt[Name + ".X"], Flt[Name + ".Y"], Flt[Name + ".Z"]);
    }

    public TInp3DPoint SP { get => GetPoint("SP"); }

    public TInp3DPoint Center { get => GetPoint("Center"); }

    /// <summary>
    /// The centre relative to the start point.
    /// </summary>
    public TInp3DPoint IncCenter
    {
      get
      {
        TInp3DPoint sp = SP, cp = Center;
        return new TInp3DPoint(cp.X - sp.X, cp.Y - sp.Y, cp.Z - sp.Z);
      }
    }

    public double R { get => Flt["R"]; }

    public double RAbs { get => Math.Abs(R); }

    public double RIso { get => Flt["RIso"]; }

    public int Dir { get => Int["Dir"]; }

    public int Plane { get => Int["Plane"]; }

    public double Length { get => Flt["Length"]; }

    public double Ang { get => Flt["Ang"]; }

    public double SAng { get => Flt["SAng"]; }

    public double EAng { get => Flt["EAng"]; }

    public double HelixAng { get => Flt["HelixAng"]; }
  }
}
