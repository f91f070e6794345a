/*
 * Wraps a workpiece selection record; its connector id is the base class's CLDataS string, not a
 * named field.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDSelWorkpieceCommand : CLDCommand, ICLDSelWorkpieceCommand
  {
    public CLDSelWorkpieceCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public string ConnectorID
    {
      get
      {
        return CLDataS;
      }
    }
  }
}
