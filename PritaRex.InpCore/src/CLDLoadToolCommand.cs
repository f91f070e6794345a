/*
 * Reads a tool load record from numbered CLD slots and from named Int and Str fields. Geom hands
 * out the same object as IToolGeometry, whose explicitly implemented members read the tool
 * dimensions from slots 5 and 8 to 13. Those dimensions are therefore reachable only through that
 * interface.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDLoadToolCommand : CLDCommand, ICLDLoadToolCommand, IToolGeometry
  {
    public CLDLoadToolCommand (CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    #region ICLDLoadToolCommand Members

    public int Number
    {
      get { return (int)CLD[1]; }
    }

    public int LCorNum
    {
      get { return (int)CLD[6]; }
    }

    public int RCorNum
    {
      get { return (int)CLD[7]; }
    }

    public int ConnectorIndex
    {
      get
      {
        return Int["HolderID"];
      }
    }

    public string RevolverID
    {
      get
      {
        return Str["RevolverID"];
      }
    }

    public TInpLocation Overhang
    {
      // The location is built from slots 2 to 4 followed by slots 19 to 22, in that order.
      get { return new TInpLocation(CLD[2], CLD[3], CLD[4], CLD[19], CLD[20], CLD[21], CLD[22]); }
    }

    public CLDPlaneType Plane
    {
      // Slot 14 holds a numeric plane code, which CLDConst.PlaneCodeToType turns into a plane
      // type.
      get { return CLDConst.PlaneCodeToType((int)CLD[14]); }
    }

    public double Durability
    {
      get { return CLD[17]; }
    }

    public IToolGeometry Geom
    {
      get
      {
        return this;
      }
    }

    #endregion

    #region IToolGeometry Members

    double IToolGeometry.D
    {
      get { return CLD[5]; }
    }

    double IToolGeometry.R
    {
      get { return CLD[11]; }
    }

    double IToolGeometry.Rc
    {
      get { return CLD[13]; }
    }

    double IToolGeometry.L
    {
      get { return CLD[8]; }
    }

    double IToolGeometry.P
    {
      get { return CLD[9]; }
    }

    double IToolGeometry.A
    {
      get { return CLD[10]; }
    }

    double IToolGeometry.H
    {
      get { return CLD[12]; }
    }

    #endregion
  }
}
