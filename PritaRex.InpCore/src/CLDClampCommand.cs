using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Clamp on or off: like coolant, CLD[1] is 71 for on and 72 for off; CLD[2] is the clamp and
  /// CLD[3] the direction.
  /// </summary>
  public class CLDClampCommand : CLDCommand, ICLDClampCommand
  {
    public CLDClampCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public int ClampID { get => (int)CLD[2]; }

    public bool IsOn { get => CLD[1] == CLDConst.WOn; }

    public bool IsOff { get => CLD[1] == CLDConst.WOff; }

    public int Direction { get => (int)CLD[3]; }
  }
}
