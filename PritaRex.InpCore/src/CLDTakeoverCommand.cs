/*
 * Reads a takeover command, whose target connector ID is the command's string data CLDataS,
 * returned unchanged.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class CLDTakeoverCommand 
    : CLDCommand
    , ICLDTakeoverCommand
{
  public CLDTakeoverCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
    : base(ACLDFile, ANodeType, ANodeIndex)
  {
  }

  public string TargetConnectorID
  {
    get 
    {
      return CLDataS;
    }
  }
}
}
