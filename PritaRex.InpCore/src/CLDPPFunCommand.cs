/*
 * Reads a PPFun record whose sub code in slot 1 decides which nested data applies. Only the
 * TechInfo and EndTechInfo sub codes expose tech info. For them, this same object serves as the
 * tech info, tool and workpiece views. Each of those members builds its named-field key from the
 * sub code's record id.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDPPFunCommand : CLDCommand, ICLDPPFunCommand, IPPFunTechInfo, IPPFunTechInfoTool, IPPFunTechInfoWorkpiece
  {
    public CLDPPFunCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public int SubCode
    {
      get
      {
        return (int)CLD[1];
      }
    }


    #region Технологические данные

    public IPPFunTechInfo TechInfo
    {
      get
      {
        // Every other sub code returns null, so callers must check the result before reading tool
        // or workpiece data.
        switch (SubCode)
        {
          case CLDConst.WTechInfo:
          case CLDConst.WEndTechInfo:
            return this;
          default: return null;
        }
      }
    }

    private string TechInfoRecID
    {
      get
      {
        // The record id is inserted into every key: WTechInfo reads "PPFun(TechInfo).Tool.ID" and
        // WEndTechInfo reads "PPFun(EndTechInfo).Tool.ID".
        switch (SubCode)
        {
          case CLDConst.WTechInfo:
            return "TechInfo";
          case CLDConst.WEndTechInfo:
            return "EndTechInfo";
          default:
            return "";
        }
      }
    }

    bool IPPFunTechInfo.Enabled
    {
      get
      {
        return Bol["PPFun(" + TechInfoRecID + ").Enabled"];
      }
    }

    IPPFunTechInfoTool IPPFunTechInfo.Tool
    {
      get { return this; }
    }

    IPPFunTechInfoWorkpiece IPPFunTechInfo.Workpiece
    {
      get { return this; }
    }

    string IPPFunTechInfoWorkpiece.ConnectorID
    {
      get
      {
        return Str["PPFun(" + TechInfoRecID + ").Workpiece.HolderID"];
      }
    }

    int IPPFunTechInfoTool.Number
    {
      get
      {        
        return Int["PPFun(" + TechInfoRecID + ").Tool.ID"];
      }
    }

    int IPPFunTechInfoTool.ConnectorIndex
    {
      get
      {
        return Int["PPFun(" + TechInfoRecID + ").Tool.HolderID"];
      }
    }

    string IPPFunTechInfoTool.RevolverID
    {
      get
      {
        return Str["PPFun(" + TechInfoRecID + ").Tool.RevolverID"];
      }
    }

    #endregion
  }
}
