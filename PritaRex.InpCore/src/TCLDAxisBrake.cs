/*
 * One axis entry of an axes brake command, read from the command's CLD array as id/state pairs
 * starting at slot 2.
 */
using System;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class TCLDAxisBrake : CLDAxisBrake
  {
    private CLDAxesBrakeCommand fCmd;
    private int fIndex;

    public TCLDAxisBrake(CLDAxesBrakeCommand Cmd, int Index)
    {
      fCmd = Cmd;
      fIndex = Index;
    }

    public override int IntID
    {
      get
      {
        // Entry i holds its axis id at slot 2 + 2i and its state word at slot 3 + 2i, so entry 1
        // reads slots 4 and 5.
        return (int)fCmd.CLD[2 + fIndex * 2];
      }
    }

    public override string ID
    {
      get
      {
        return fCmd.GetAxisID(this.IntID);
      }
    }

    public override bool StateIsOn
    {
      get
      {
        return fCmd.CLD[3 + fIndex * 2] == CLDConst.WOn;
      }
    }
  }
}
