/*
 * Wraps a stop record, adding only the ICLDStopCommand interface to the base command.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDStopCommand : CLDCommand, ICLDStopCommand
  {
    public CLDStopCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
