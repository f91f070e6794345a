/*
 * Wraps an insert record whose only value is its text, taken from the base class's CLDataS string.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDInsertCommand : CLDCommand, ICLDInsertCommand
  {
    public CLDInsertCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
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
