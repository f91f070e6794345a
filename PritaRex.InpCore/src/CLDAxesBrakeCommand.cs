/*
 * Exposes a brake command's axes as an array of TCLDAxisBrake entries built once in the
 * constructor. They can be counted, enumerated, fetched by position or by ID, or fetched through
 * properties named for common axis IDs. The class hands itself out as the indexer and the
 * enumerable, so Axis, Axes and GetEnumerator all work on the same fAxes array.
 */
using System.Collections;
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class CLDAxesBrakeCommand
    : CLDCommand
    , ICLDAxesBrakeCommand
    , ICLDBrakeAxesIndexer
    , IEnumerable
{
  TCLDAxisBrake[] fAxes;
  public CLDAxesBrakeCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
    :base(ACLDFile, ANodeType, ANodeIndex)
  {
    // CLD[1] gives the axis count, and each entry is given its position i in this command.
    fAxes = new TCLDAxisBrake[(int)CLD[1]]; //(int)CLD[1] - количество осей в данной команде
    for(int i = 0; i < fAxes.Length; ++i)
      fAxes[i] = new TCLDAxisBrake(this, i);
  }

  public int AxesCount
  { get
    { return fAxes.Length; }
  }

  public ICLDBrakeAxesIndexer Axis
  { get
    { return this; }
  }

  public IEnumerable Axes
  { get
    {
      return this;
    }
  }

  public IEnumerator GetEnumerator()
  { return new BrakeAxesEnumerator(this);
  }

  /// <summary>
  /// Linear scan that compares IDs with STDef.SameText and returns the first match, or -1 if none
  /// matches; HasAxis and the string indexer rely on the -1.
  /// </summary>
  private int IndexOfAxisID(string ID)
  {
    for(int i = 0; i < fAxes.Length; ++i)
      if (STDefLib.STDef.SameText(fAxes[i].ID, ID))
        return i;
    return -1;
  }

  public bool HasAxis(string ID)
  { return IndexOfAxisID(ID) >= 0;
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.this[int Index]
  { get
    { if (Index >= 0 && Index < fAxes.Length)
        return fAxes[Index];
      // An out-of-range position is logged and yields null, while a missing ID in the string
      // indexer returns null without logging.
      Log.Error($"{Name}: axis index '{Index}' out of bounds.");
      return null;
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.this[string ID]
  { get
    { int ind = IndexOfAxisID(ID);
      if (ind >= 0)
        return fAxes[ind];
      return null;
    }
  }


  /// <summary>
  /// Each named property looks up a fixed ID through the string indexer, so it is null when the
  /// command has no such axis.
  /// </summary>
  CLDAxisBrake ICLDBrakeAxesIndexer.A
  { get
    { return Axis["AxisAPos"];
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.B
  { get
    { return Axis["AxisBPos"];
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.C
  { get
    { return Axis["AxisCPos"];
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.C1
  { get
    { return Axis["AxisC1Pos"];
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.C2
  { get
    { return Axis["AxisC2Pos"];
    }
  }
 
  CLDAxisBrake ICLDBrakeAxesIndexer.E1
  { get
    { return Axis["ExtAxis1Pos"];
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.E2
  { get
    { return Axis["ExtAxis2Pos"];
    }
  }

  CLDAxisBrake ICLDBrakeAxesIndexer.E3
  { get
    { return Axis["ExtAxis3Pos"];
    }
  }

}
}
