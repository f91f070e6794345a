/*
 * Wraps a print record whose text is the base class's CLDataS string, returned as is.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDPrintCommand : CLDCommand, ICLDPrintCommand
  {
    public CLDPrintCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public string Text
    {
      get
      {
        return CLDataS;
      }
    }
  }
}
