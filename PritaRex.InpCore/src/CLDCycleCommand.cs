/*
 * Wraps a cycle record and returns its cycle type as slot 1 of the CLD array, truncated to int.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDCycleCommand : CLDCommand, ICLDCycleCommand
  {
    public CLDCycleCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public int CycleType
    {
      get
      {
        return (int)CLD[1];
      }
    }
  }
}
