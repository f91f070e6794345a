using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Part number; its text is the command's string payload (CLDataS).
  /// </summary>
  public class CLDPartNoCommand : CLDCommand, ICLDPartNoCommand
  {
    public CLDPartNoCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
