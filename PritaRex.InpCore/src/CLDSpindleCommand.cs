/*
 * Decodes a spindle command from the CLD data: the action from CLD[1], speed and direction from
 * CLD[2], gear range from CLD[3], speed mode from CLD[4] and surface speed from CLD[5]. The Is...
 * properties are derived from these, and the spindle ID is read from the named string data.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class CLDSpindleCommand : CLDCommand
    , ICLDSpindleCommand
{
  public CLDSpindleCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
  :base(ACLDFile, ANodeType, ANodeIndex)
  { 
  }

  public string SpindleID
  { get
    {
      return Str["SpindleID"];
    }
  }

  public CLDSpindleAction Action
  { get
    { switch((int)CLD[1])
      {
        case CLDConst.WOn:                                         //Start
          return CLDSpindleAction.Start;
        case CLDConst.WOff:                                        //Stop
          return CLDSpindleAction.Stop;
        case 0xF6:                                                 //Orient
          return CLDSpindleAction.Orient;
        // Any code other than start or orient is treated as stop, so IsOff is also true for
        // unrecognised codes.
        default:
          return CLDSpindleAction.Stop;
      }
    }
  }

  public bool IsOn
  { get
    {
      return Action == CLDSpindleAction.Start;
    }
  }

  public bool IsOff
  { get
    {
      return Action == CLDSpindleAction.Stop;
    }
  }

  public bool IsOrient
  { get
    {
      return Action == CLDSpindleAction.Orient;
    }
  }

  public CLDSpindleSpeedMode SpeedMode
  { get
    { if (((int)CLD[4]) == 2)
        return CLDSpindleSpeedMode.CSS;
      return CLDSpindleSpeedMode.RPM;
    }
  }

  public bool IsRPM
  { get
    {
      return SpeedMode == CLDSpindleSpeedMode.RPM;
    }
  }

  public bool IsCSS
  { get
    {
      return SpeedMode == CLDSpindleSpeedMode.CSS;
    }
  }

  public CLDRotationDir RotationDir
  { get
    { if (((int)CLD[2]) >= 0)
        return CLDRotationDir.CW;
      return CLDRotationDir.CCW;
    }
  }

  public bool IsClockwiseDir
  { get
    {
      return RotationDir == CLDRotationDir.CW;
    }
  }

  public double RPMValue
  { get
    { return (double)CLD[2];
    }
  }

  public double CSSValue
  { get
    { return (double)CLD[5];
    }
  }

  public int GearRange
  { get
    { return (int)CLD[3];
    }
  }

}
}
