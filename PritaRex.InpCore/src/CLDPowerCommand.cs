using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Power of the tool (laser, plasma); its values are in the CLD array.
  /// </summary>
  public class CLDPowerCommand : CLDCommand, ICLDPowerCommand
  {
    public CLDPowerCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
