using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Move to a multi-axis position; the point and its axes are read by CLDMultiMotionCommand.
  /// </summary>
  public class CLDMultiGotoCommand : CLDMultiMotionCommand, ICLDMultiGotoCommand
  {
    public CLDMultiGotoCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

  }
}
