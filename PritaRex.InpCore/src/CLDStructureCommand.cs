/*
 * Reads a structure record: slot 1 holds the on/off word, read as open or close. The node type and
 * comment come from named string fields. Any value other than the two words makes both flags
 * false.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDStructureCommand : CLDCommand, ICLDStructureCommand
  {
    public CLDStructureCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public bool IsOpen
    {
      get
      {
        return CLD[1] == CLDConst.WOn;
      }
    }

    public bool IsClose
    {
      get
      {
        return CLD[1] == CLDConst.WOff;
      }
    }

    public string NodeType
    {
      get
      {
        return Str["NodeType"];
      }
    }

    public string Comment
    {
      get
      {
        return Str["Comment"];
      }
    }
  }
}
