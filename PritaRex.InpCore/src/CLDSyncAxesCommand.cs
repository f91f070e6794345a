/*
 * Reads an axis synchronization record: slot 1 holds the on/off word and the two axis ids come
 * from the Axis1 and Axis2 fields. Any other slot 1 value makes both flags false.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDSyncAxesCommand : CLDCommand, ICLDSyncAxesCommand
  {
    public CLDSyncAxesCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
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
    public string FirstAxisID
    {
      get
      {
        return Str["Axis1"];
      }
    }
    public string SecondAxisID
    {
      get
      {
        return Str["Axis2"];
      }
    }
  }
}
