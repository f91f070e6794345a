using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Linear move to the point CLD[1..3].
  /// </summary>
  public class CLDGotoCommand : CLDMotionCommand, ICLDGotoCommand
  {
    public CLDGotoCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    /// <summary>
    /// The end point is CLD[1..3].
    /// </summary>
    protected override TInp3DPoint GetEP()
    {
      return new TInp3DPoint(CLD[1], CLD[2], CLD[3]);
    }
  }
}
