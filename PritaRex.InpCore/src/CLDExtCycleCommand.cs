/*
 * Wraps an external cycle command. The on, off and call flags and the cycle type come from the CLD
 * data, while the coded parameters are read through an IInpCLDCommandWithCodeParams entity fetched
 * from the input file for this node. The class returns itself as Prm and as each typed indexer, so
 * all parameter access runs through fCodePrmEntity, passing the file and node index on every call.
 * Position-based accessors forward directly, whereas the code-based indexers first turn a
 * parameter code into a position.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class CLDExtCycleCommand
    : CLDCommand
    , ICLDExtCycleCommand
    , ICodeParametersOfCLDCommand
    , ICodeParametersOfCLDCommandFloatIndexer
    , ICodeParametersOfCLDCommandIntegerIndexer
    , ICodeParametersOfCLDCommandBooleanIndexer
    , ICodeParametersOfCLDCommandStringIndexer
{
  IInpCLDCommandWithCodeParams    fCodePrmEntity;

  public CLDExtCycleCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
  :base(ACLDFile, ANodeType, ANodeIndex)
  { if (ACLDFile.InpCLDFile.get_NodeEntity(ANodeIndex) is IInpCLDCommandWithCodeParams ce)
        fCodePrmEntity = ce;
  }

  public bool IsOn
  { get
    { return ((int)CLD[1]) == CLDConst.WOn;
    }
  }

  public bool IsOff
  { get
    { return ((int)CLD[1]) == CLDConst.WOff;
    }
  }

  /// <summary>
  /// Each of IsOn, IsOff and IsCall tests CLD[1] against its own value, here the literal 0x34.
  /// </summary>
  public bool IsCall
  { get
    { return ((int)CLD[1]) == 0x34;
    }
  }

  public int CycleType
  { get
    { return (int)CLD[2];
    }
  }

  public ICodeParametersOfCLDCommand Prm
  { get
    { return this;
    }
  }
  int ICodeParametersOfCLDCommand.ParamCount
  {
    get{ return fCodePrmEntity.CountOfParams(fCmd.CLDFile, fCmd.NodeIndex); }
  }
    CodeParamType ICodeParametersOfCLDCommand.ParamType(int paramIndex)
    {
      return (CodeParamType)fCodePrmEntity.TypeOfParamByIndex(fCmd.CLDFile, fCmd.NodeIndex, paramIndex);
    }

    int ICodeParametersOfCLDCommand.Code(int paramIndex)
    {
      return fCodePrmEntity.CodeOfParamByIndex(fCmd.CLDFile, fCmd.NodeIndex, paramIndex);
    }

    int ICodeParametersOfCLDCommand.IndexOfCode(int paramCode)
    {
      return fCodePrmEntity.IndexOfParamByCode(fCmd.CLDFile, fCmd.NodeIndex, paramCode);
    }

    /// <summary>
    /// Turns a parameter code into its position, logging an error and returning false when the
    /// entity reports a negative position, so the typed indexers can fall back to a default.
    /// </summary>
    bool GetIndexOfCode(int paramCode, out int paramIndex)
    {
      paramIndex = fCodePrmEntity.IndexOfParamByCode(fCmd.CLDFile, fCmd.NodeIndex, paramCode);
      bool Res = paramIndex >= 0;
      if (!Res)
        Log.Error($"Parameter with code '{paramCode}' not found.");
      return Res;
    }

    int ICodeParametersOfCLDCommand.AsInteger(int paramIndex)
    {
      return fCodePrmEntity.ParamValueAsInteger(fCmd.CLDFile, fCmd.NodeIndex, paramIndex);
    }

    double ICodeParametersOfCLDCommand.AsFloat(int paramIndex)
    {
      return fCodePrmEntity.ParamValueAsDouble(fCmd.CLDFile, fCmd.NodeIndex, paramIndex);
    }

    bool ICodeParametersOfCLDCommand.AsBoolean(int paramIndex)
    {
      return fCodePrmEntity.ParamValueAsBoolean(fCmd.CLDFile, fCmd.NodeIndex, paramIndex);
    }

    string ICodeParametersOfCLDCommand.AsString(int paramIndex)
    {
      return fCodePrmEntity.ParamValueAsString(fCmd.CLDFile, fCmd.NodeIndex, paramIndex);
    }

    ICodeParametersOfCLDCommandFloatIndexer ICodeParametersOfCLDCommand.Flt
    {
      get { return this; }
    }

    ICodeParametersOfCLDCommandIntegerIndexer ICodeParametersOfCLDCommand.Int
    {
      get { return this; }
    }

    ICodeParametersOfCLDCommandBooleanIndexer ICodeParametersOfCLDCommand.Bol
    {
      get { return this; }
    }

    ICodeParametersOfCLDCommandStringIndexer ICodeParametersOfCLDCommand.Str
    {
      get { return this; }
    }

    /// <summary>
    /// A code that isn't found gives 0.0 here, 0 for integers, false for booleans and an empty
    /// string for strings, in each case after the error is logged.
    /// </summary>
    double ICodeParametersOfCLDCommandFloatIndexer.this[int paramCode]
    {
      get
      { int ind;
        if (GetIndexOfCode(paramCode, out ind))
          return fCodePrmEntity.ParamValueAsDouble(fCmd.CLDFile, fCmd.NodeIndex, ind);
        return 0.0;
      }
    }

    int ICodeParametersOfCLDCommandIntegerIndexer.this[int paramCode]
    {
      get
      { int ind;
        if (GetIndexOfCode(paramCode, out ind))
          return fCodePrmEntity.ParamValueAsInteger(fCmd.CLDFile, fCmd.NodeIndex, ind);
        return 0;
      }
    }

    bool ICodeParametersOfCLDCommandBooleanIndexer.this[int paramCode]
    {
      get
      { int ind;
        // Short-circuit evaluation: the value is read only when the code was found.
        return GetIndexOfCode(paramCode, out ind) && fCodePrmEntity.ParamValueAsBoolean(fCmd.CLDFile, fCmd.NodeIndex, ind);
      }
    }

    string ICodeParametersOfCLDCommandStringIndexer.this[int paramCode]
    {
      get
      { int ind;
        if (GetIndexOfCode(paramCode, out ind))
          return fCodePrmEntity.ParamValueAsString(fCmd.CLDFile, fCmd.NodeIndex, ind);
        return "";
      }
    }
}
}
