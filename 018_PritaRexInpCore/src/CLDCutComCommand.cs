using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDCutComCommand : CLDCommand, ICLDCutComCommand
  {
    public CLDCutComCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public bool IsOn
    {
      get
      {
        // CLD[1] is 71 for on and 72 for off.
        return CLD[1] == 71;
      }
    }

    public bool IsOff
    {
      get
      {
        return CLD[1] == 72;
      }
    }

    public bool IsLength
    {
      get
      {
        // The kind is coded in CLD[2]: 9 is length compensation, 23 is radius.
        return CLD[2] == 9;
      }
    }

    public bool IsRadius
    {
      get
      {
        return CLD[2] == 23;
      }
    }

    public bool IsRightDirection
    {
      get
      {
        // The side is coded in CLD[10]: 24 is right and 8 is left; other values give neither.
        return CLD[10] == 24;
      }
    }

    public bool IsLeftDirection
    {
      get
      {
        return CLD[10] == 8;
      }
    }

    public int CorrectorNumber
    {
      get
      {
        return (int)CLD[3];
      }
    }
  }
}
