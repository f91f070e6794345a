using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Start position of the tool, CLD[1..3].
  /// </summary>
  public class CLDFromCommand : CLDMotionCommand, ICLDFromCommand
  {
    public CLDFromCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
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
