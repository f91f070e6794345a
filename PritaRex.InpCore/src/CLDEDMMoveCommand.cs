/*
 * Reads an EDM motion command from its CLD data array. The command decodes the motion mode, taper
 * angle and roll mode, and two CLDEDMMoveSpan objects describe the lower and upper contour of the
 * move. Each span keeps a reference back to the command and reads CLD on every access, picking the
 * lower or upper slot by its fIsTop flag. Nothing is cached, so the values always follow the
 * current data.
 */
using PritaRex.SCPostprocessor;
using PritaRex.VecMatrLib;

namespace PritaRex.InpCore
{

public class CLDEDMMoveSpan
      : ICLDEDMMoveSpan
{
  private CLDEDMMoveCommand fCmd;
  private bool                fIsTop;

  public CLDEDMMoveSpan(CLDEDMMoveCommand Cmd, bool IsTop)
  {
    fCmd = Cmd;
    fIsTop = IsTop;
  }

  /// <summary>
  /// The segment type is CLD[2] for the lower span and CLD[3] for the upper one; 0 means cut and 1
  /// means arc, so any other value makes both IsCut and IsArc false.
  /// </summary>
  public bool IsCut
  { get
    {
      if (!fIsTop)
        return ((int)fCmd.CLD[2]) == 0;
      return ((int)fCmd.CLD[3]) == 0;
    }
  }

  public bool IsArc
  { get
    {
      if (!fIsTop)
        return ((int)fCmd.CLD[2]) == 1;
      return ((int)fCmd.CLD[3]) == 1;
    }
  }

  /// <summary>
  /// The lower end point is CLD[4..6] and the upper is CLD[7..9]; the arc centre is only 2D, taken
  /// from CLD[10..11] or CLD[12..13].
  /// </summary>
  public TInp3DPoint EP
  { get
  {
    if (!fIsTop)
      return new TInp3DPoint((double)fCmd.CLD[4], (double)fCmd.CLD[5], (double)fCmd.CLD[6]);
    return new TInp3DPoint((double)fCmd.CLD[7], (double)fCmd.CLD[8], (double)fCmd.CLD[9]);
  }
  }

  public TInp2DPoint Center
  { get
  {
      if (!fIsTop)
        return new TInp2DPoint((double)fCmd.CLD[10], (double)fCmd.CLD[11]);
      return new TInp2DPoint((double)fCmd.CLD[12], (double)fCmd.CLD[13]);
  }
  }

  /// <summary>
  /// Lower span uses CLD[14] for the arc radius and CLD[18] for the roll radius, the upper span
  /// CLD[15] and CLD[19].
  /// </summary>
  public double ArcR
  { get
  {
    return (double)(fIsTop ? fCmd.CLD[15] : fCmd.CLD[14]);
  }
  }

  public double RollR
  { get
  {
    return (double)(fIsTop ? fCmd.CLD[19] : fCmd.CLD[18]);
  }
  }
}

public class CLDEDMMoveCommand
      : CLDMotionCommand
      , ICLDEDMMoveCommand
      , ISTGeWatchable
{
  private CLDEDMMoveSpan fLower;
  private CLDEDMMoveSpan fUpper;

  public CLDEDMMoveCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
  :base(ACLDFile, ANodeType, ANodeIndex)
  { 
    
    fLower = new CLDEDMMoveSpan(this, false);
    fUpper = new CLDEDMMoveSpan(this, true);
  }

  /// <summary>
  /// The command's end point is the lower span's end point, the same CLD[4..6] values that Lower.EP
  /// returns.
  /// </summary>
  protected override TInp3DPoint GetEP()
  {
    return new TInp3DPoint((double)CLD[4], (double)CLD[5], (double)CLD[6]);
  }

  public CLDEDMMotionMode MotionMode
  {
        get { return (CLDEDMMotionMode)((int)CLD[1]); }
  }

  public bool IsRapidMove
  { get
    { return MotionMode == CLDEDMMotionMode.RapidTraverse;
    }
  }

  public bool IsPlain2DMove
  { get
    { return MotionMode == CLDEDMMotionMode.Plain2DMove;
    }
  }

  public bool IsTaper2DMove
  { get
    { return MotionMode == CLDEDMMotionMode.Taper2DMove;
    }
  }

  public bool IsMultiProf4DMove
  { get
    { return MotionMode == CLDEDMMotionMode.MultiProf4DMove;
    }
  }

  public bool IsCutsOnly4DMove
  { get
    { return MotionMode == CLDEDMMotionMode.CutsOnly4DMove;
    }
  }
  
  public ICLDEDMMoveSpan Lower
  { get
    { return fLower;
    }
  }

  public ICLDEDMMoveSpan Upper
  { get
    { return fUpper;
    }
  }

  public double TaperAngle
  { get
    { return (double)CLD[16];
      }
  }

  public EDMRollMode RollMode
  {
      get { return (EDMRollMode)((int)CLD[17]); }
  }
}


}
