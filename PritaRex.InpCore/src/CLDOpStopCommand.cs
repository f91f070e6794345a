/*
 * Wraps an OpStop record, adding only the ICLDOpStopCommand interface to the base command.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDOpStopCommand : CLDCommand, ICLDOpStopCommand
  {
    public CLDOpStopCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }
  }
}
