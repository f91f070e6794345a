/*
 * Reads a TLContact record: slot 1 equal to 1 means on, and slots 2 to 4 give the contact normal.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDTLContactCommand : CLDCommand, ICLDTLContactCommand
  {
    public CLDTLContactCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    #region ICLDTLContactCommand Members

    public bool IsOn
    {
      get { return CLD[1] == 1; }
    }

    public bool IsOff
    {
      // Any value other than 1 counts as off, so IsOn and IsOff always disagree.
      get { return CLD[1] != 1; }
    }

    public TInp3DPoint ContactNormal
    {
      get { return new TInp3DPoint(CLD[2], CLD[3], CLD[4]); }
    }

    #endregion
  }
}
