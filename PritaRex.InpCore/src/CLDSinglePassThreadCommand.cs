/*
 * Reads a single-pass threading command from the CLD data: CLD[1] gives the orientation (outside,
 * inside or face), CLD[2] the units of the step, CLD[3] the step and CLD[4] the start angle.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{

public class CLDSinglePassThreadCommand 
      : CLDCommand
      , ICLDSinglePassThreadCommand 
{
  public CLDSinglePassThreadCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
  :base(ACLDFile, ANodeType, ANodeIndex)
  { 
  }

  public CLDThreadOrient Orientation
  { get
    { return (CLDThreadOrient)((int)CLD[1]);
    }
  }
  public bool   IsODThread
  { get
    { return Orientation == CLDThreadOrient.OutsideDiameter;
    }
  }
  public bool   IsIDThread
  { get
    { return Orientation == CLDThreadOrient.InsideDiameter;
    }
  }
  public bool   IsFaceThread
  { get
    { return Orientation == CLDThreadOrient.Face;
    }
  }
  public CLDThreadUnits   Units
  { get
    { return (CLDThreadUnits)((int)CLD[2]);
    }
  }
  public bool   StepIsDistance
  { get
    { return Units == CLDThreadUnits.Distance;
    }
  }

  public bool   StepIsTPU
  { get
    { return Units == CLDThreadUnits.ThreadsPerUnit;
    }
  }

  /// <summary>
  /// Step is the raw CLD[3] value and its meaning follows Units: a distance when StepIsDistance
  /// holds, a thread count per unit when StepIsTPU holds.
  /// </summary>
  public double   Step
  { get
    {
      return (double)CLD[3];
    }
  }

  public double   StartAngle
  { get
    {
      return (double)CLD[4];
    }
  }
}
}
