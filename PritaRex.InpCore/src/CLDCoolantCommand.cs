/*
 * Reads a coolant record's values from the base class's CLD array. Slot 1 holds the on/off word
 * and slot 2 the first enabled tube. Slots from 3 upward hold one flag per tube, reached through
 * TubeIsOn.
 */
using System;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDCoolantCommand : CLDCommand, ICLDCoolantCommand, ICLDCoolantTubeIndexer
  {
    public CLDCoolantCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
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

    public int TubeCount
    {
      get
      {
        return 32;
      }
    }

    public ICLDCoolantTubeIndexer TubeIsOn
    {
      get
      {
        return this;
      }
    }

    public int FirstEnabledTube
    {
      get
      {
        return (int)CLD[2];
      }
    }

    #region ICLDCoolantTubeIndexer members

    /// <summary>
    /// Tube N reads slot N + 3, so tube 0 reads CLD[3] and tube 5 reads CLD[8]; any nonzero value
    /// counts as on.
    /// </summary>
    bool ICLDCoolantTubeIndexer.this[int Index]
    {
      get
      {
        return CLD[Index + 3] != 0;
      }
    }

    #endregion
  }
}
