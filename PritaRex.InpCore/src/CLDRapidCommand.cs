using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Rapid speed for the following movement.
  /// </summary>
  public class CLDRapidCommand : CLDCommand, ICLDRapidCommand
  {
    public CLDRapidCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
