/*
 * Reads an effector switch: CLD[1] holds the effector ID, and CLD[2] decides IsOn or IsOff, with
 * any other value making both false.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class CLDEffectorCommand 
  : CLDCommand
  , ICLDEffectorCommand
{
  public CLDEffectorCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
    : base(ACLDFile, ANodeType, ANodeIndex)
  {
  }

  public bool IsOn
  { get
    { return (int)CLD[2] == CLDConst.WOn;
    }
  }

  public bool IsOff
  { get
    { return (int)CLD[2] == CLDConst.WOff;
    }
  }

  public int EffectorID
  { get
    { return (int)CLD[1];
    }
  }
}
}
