using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Working plane; its values are in the CLD array.
  /// </summary>
  public class CLDPlaneCommand : CLDCommand, ICLDPlaneCommand
  {
    public CLDPlaneCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
