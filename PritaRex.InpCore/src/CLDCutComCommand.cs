/*
 * Reads a cutter compensation record from the CLD array. Slot 1 is the on/off word, slot 2 the
 * operation code, slot 3 the corrector number and slot 10 the side word.
 */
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
        return CLD[1] == CLDConst.WOn;
      }
    }

    public bool IsOff
    {
      get
      {
        return CLD[1] == CLDConst.WOff;
      }
    }

    public bool IsLength
    {
      get
      {
        // This compares slot 2 with the by-workpiece operation code, and IsRadius compares it with
        // the by-surface code, so at most one of the two is true.
        return CLD[2] == (int)CutComOperation.CutComOperation_CompensationByWorkpiece;
      }
    }

    public bool IsRadius
    {
      get
      {
        return CLD[2] == (int)CutComOperation.CutComOperation_CompensationBySurface;
      }
    }

    public bool IsRightDirection
    {
      get
      {
        return CLD[10] == CLDConst.WRgt;
      }
    }

    public bool IsLeftDirection
    {
      get
      {
        return CLD[10] == CLDConst.WLeft;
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
