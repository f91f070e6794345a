using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Feed of the following movements; its values are in the CLD array.
  /// </summary>
  public class CLDFeedrateCommand : CLDCommand, ICLDFeedrateCommand
  {
    public CLDFeedrateCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
