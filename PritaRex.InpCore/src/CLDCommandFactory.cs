/*
 * Builds a command object for one node of a CLD file, choosing the class from the node's numeric
 * type code. CreateCommand reads that code from the node record in the file's InpCLDFile and
 * passes it on to CreateCmd. CreateCmd converts the code to CLDCmdType and switches to one
 * concrete command class per known code. The file, the raw code and the node index go unchanged to
 * that class's constructor. Codes with no case are logged and become a plain CLDCommand. Callers
 * that already hold the type code can call CreateCmd directly and skip reading the record.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
/// <summary>
/// Has no fields, so each result depends only on the arguments and on the file's records.
/// </summary>
internal static class CLDCommandFactory
{

  /// <summary>
  /// A null file or a negative index leaves the type at 0, so the command is built from type 0 with
  /// the same arguments.
  /// </summary>
  internal static CLDCommand CreateCommand(CLDFile ACLDFile, int ANodeIndex)
  {
    uint NodeType = 0;
    // Only the lower bound of the index is checked here, so the caller must keep the index within
    // the file's nodes.
    if (ACLDFile != null && ANodeIndex >= 0)
      NodeType = ACLDFile.InpCLDFile.get_NodeRec(ANodeIndex).NodeType;
    return CreateCmd(NodeType, ACLDFile, ANodeIndex);
  }

  /// <summary>
  /// The file argument is passed to the constructors without a null check, so it may arrive as null
  /// when CreateCommand is called with a null file.
  /// </summary>
  internal static CLDCommand CreateCmd(uint NodeType, CLDFile ACLDFile, int ANodeIndex)
  {
    CLDCmdType cmdType = CLDCmdType.Unknown;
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
      case CLDCmdType.AxesBrake:
          // Every case passes the original NodeType rather than cmdType, so the command receives
          // exactly the number read from the record.
          return new CLDAxesBrakeCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Circle:
          return new CLDCircleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Clamp:
          return new CLDClampCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Comment:
          return new CLDCommentCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Coolant:
          return new CLDCoolantCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.CutCom:
          return new CLDCutComCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Cycle:
          return new CLDCycleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Delay:
          return new CLDDelayCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.EDMMove:
        return new CLDEDMMoveCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.ExtCycle:
          return new CLDExtCycleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Feedrate:
          return new CLDFeedrateCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Fini:
          return new CLDFiniCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.From:
          return new CLDFromCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.GoHome:
          return new CLDGoHomeCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Goto:
          return new CLDGotoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Insert:
          return new CLDInsertCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Interpolation:
          return new CLDInterpolationCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.LoadTool:
          return new CLDLoadToolCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.MultiArc:
          return new CLDMultiArcCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.MultiGoto:
          return new CLDMultiGotoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.OpStop:
          return new CLDOpStopCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Origin:
          return new CLDOriginCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.PPFun:
          return new CLDPPFunCommand(ACLDFile, NodeType, ANodeIndex);

      // Class names do not always follow the enum names: PPrint builds CLDPrintCommand,
      // SpindleControl builds CLDSpindleCommand and WaitSyncPoint builds CLDSyncWaitCommand. When
      // changing a mapping, search by case label, not by class name.
      case CLDCmdType.PPrint:
          return new CLDPrintCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.PartNo:
          return new CLDPartNoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.PhysicGoto:
          return new CLDPhysicGotoCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Plane:
          return new CLDPlaneCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Power:
          return new CLDPowerCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Rapid:
          return new CLDRapidCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.SelWorkpiece:
          return new CLDSelWorkpieceCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.SinglePassThread:
          return new CLDSinglePassThreadCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.SpindleControl:
          return new CLDSpindleCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Stop:
          return new CLDStopCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Structure:
          return new CLDStructureCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.TLContact:
          return new CLDTLContactCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Takeover:
          return new CLDTakeoverCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.WaitSyncPoint:
          return new CLDSyncWaitCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.SyncAxes:
          return new CLDSyncAxesCommand(ACLDFile, NodeType, ANodeIndex);

      case CLDCmdType.Effector:
          return new CLDEffectorCommand(ACLDFile, NodeType, ANodeIndex);

      // Unknown codes are logged and still produce a plain CLDCommand, so reading the file goes on
      // and the caller always gets an object.
      default:
        // The message prints the raw number because a code with no matching case may have no enum
        // name to show.
        Log.Error("There is unknown command in the CLData with the type code " + NodeType.ToString());
        // A new command class needs its own case above this default. Without one, its nodes arrive
        // here and are built as base commands, with an error logged for each.
        return new CLDCommand(ACLDFile, NodeType, ANodeIndex);
    }
  }

}

}
