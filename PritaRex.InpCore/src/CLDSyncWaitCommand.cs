/*
 * Reads a sync wait record: the point index is slot 1 truncated to int, and the point id is the
 * SyncPointID field.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDSyncWaitCommand : CLDCommand, ICLDSyncWaitCommand
  {
    public CLDSyncWaitCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public int PointIndex
    {
      get
      {
        return (int)CLD[1];
      }
    }

    public string PointID
    {
      get
      {
        return Str["SyncPointID"];
      }
    }
  }
}
