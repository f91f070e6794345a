/*
 * Reads an interpolation record from the CLD array. Slot 1 is the on/off word, slot 2 the
 * interpolation code and slot 3 the cylinder radius.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDInterpolationCommand : CLDCommand, ICLDInterpolationCommand
  {
    public CLDInterpolationCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    #region ICLDInterpolationCommand Members

    public bool IsOn
    {
      get { return CLD[1] == CLDConst.WOn; }
    }

    public bool IsOff
    {
      get { return CLD[1] == CLDConst.WOff; }
    }

    public CLDInterpMode InterpMode
    {
      get
      {
        // Slot 2 is truncated to int and matched against three mode codes; any other code yields
        // default(CLDInterpMode), the enum's zero value.
        switch ((int)CLD[2])
        {
          case CLDConst.WInterpPolar:
            return CLDInterpMode.Polar;
          case CLDConst.WInterpCylindrical:
            return CLDInterpMode.Cylindrical;
          case CLDConst.WInterpMultiAxis:
            return CLDInterpMode.MultiAxis;
          default:
            return default(CLDInterpMode);
        }
      }
    }

    /// <summary>
    /// Gives the raw code behind InterpMode, so codes outside the three known modes can still be
    /// told apart.
    /// </summary>
    public int InterpType
    {
      get
      {
        return (int)CLD[2];
      }
    }

    public double CylRadius
    {
      get
      {
        return (double)CLD[3];
      }
    }

    #endregion
  }
}
