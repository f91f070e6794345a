using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Move to the home position CLD[1..3].
  /// </summary>
  public class CLDGoHomeCommand : CLDMotionCommand, ICLDGoHomeCommand
  {
    public CLDGoHomeCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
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
