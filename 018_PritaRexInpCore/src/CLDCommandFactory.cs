using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
internal static class CLDCommandFactory
{

  /// <summary>
  /// A null file or a negative index leaves the type at 0, so the command is built from type 0 with
  /// the same arguments.
  /// </summary>
  internal static CLDCommand CreateCommand(CLDFile ACLDFile, int ANodeIndex)
  {
    uint NodeType = 0;
    if (ACLDFile != null && ANodeIndex >= 0)
      NodeType = ACLDFile.InpCLDFile.get_NodeRec(ANodeIndex).NodeType;
    return CreateCmd(NodeType, ACLDFile, ANodeIndex);
  }

  internal static CLDCommand CreateCmd(uint NodeType, CLDFile ACLDFile, int ANodeIndex)
  {
    CLDCmdType cmdType = CLDCmdType.CLDAbstract;
    // A cast from uint to an enum does not throw, so this catch never runs and any number passes
    // to the switch.
    try
    {
      cmdType = (CLDCmdType)NodeType;
    }
    catch
    { 
    }

    // Each known type code gets its own class; the constructors read the record, so a record
    // shorter than a class expects fails there.
    switch (cmdType)
    {
      case CLDCmdType.CLDAxesBrake:
          return new CLDAxesBrakeCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDCircle:
          return new CLDCircleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDClamp:
          return new CLDClampCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDComment:
          return new CLDCommentCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDCoolant:
          return new CLDCoolantCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDCutCom:
          return new CLDCutComCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDCycle:
          return new CLDCycleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDDelay:
          return new CLDDelayCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDEDMMove:
        return new CLDEDMMoveCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDExtCycle:
          return new CLDExtCycleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDFeedrate:
          return new CLDFeedrateCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDFini:
          return new CLDFiniCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDFrom:
          return new CLDFromCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDGoHome:
          return new CLDGoHomeCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDGoto:
          return new CLDGotoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDInsert:
          return new CLDInsertCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDInterpolation:
          return new CLDInterpolationCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDLoadTool:
          return new CLDLoadToolCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDMultiArc:
          return new CLDMultiArcCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDMultiGoto:
          return new CLDMultiGotoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDOpStop:
          return new CLDOpStopCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDOrigin:
          return new CLDOriginCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDPPFun:
          return new CLDPPFunCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDPrint:
          return new CLDPrintCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDPartNo:
          return new CLDPartNoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDPhysicGoto:
          return new CLDPhysicGotoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDPlane:
          return new CLDPlaneCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDPower:
          return new CLDPowerCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDRapid:
          return new CLDRapidCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDSelWorkpiece:
          return new CLDSelWorkpieceCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDSinglePassThread:
          return new CLDSinglePassThreadCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDSpindle:
          return new CLDSpindleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDStop:
          return new CLDStopCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDStructure:
          return new CLDStructureCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDTLContact:
          return new CLDTLContactCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDTakeover:
          return new CLDTakeoverCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDSyncWait:
          return new CLDSyncWaitCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDSyncAxes:
          return new CLDSyncAxesCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CLDEffector:
          return new CLDEffectorCommand(ACLDFile, NodeType, ANodeIndex);

      // Unknown codes are logged and still produce a plain CLDCommand, so reading the file goes on
      // and the caller always gets an object.
      default:
        Log.Error("There is unknown command in the CLData with the type code " + NodeType.ToString());
        return new CLDCommand(ACLDFile, NodeType, ANodeIndex);
    }
  }

}

}
