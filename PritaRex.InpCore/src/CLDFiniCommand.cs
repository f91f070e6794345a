using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// End of the CLData; it carries no data beyond the base command.
  /// </summary>
  public class CLDFiniCommand : CLDCommand, ICLDFiniCommand
  {
    public CLDFiniCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
