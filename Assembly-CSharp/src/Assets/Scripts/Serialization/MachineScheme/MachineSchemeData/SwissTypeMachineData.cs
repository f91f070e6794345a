/*
 * Converts a two-channel Swiss-type lathe between its XML scheme form (SCType trees) and the
 * in-memory SwissType2FBMachine with its end effector mechanisms, in both directions. Loading
 * first turns every other scheme collection item that looks like a tool template into an
 * EndEffector and records it in the load session, then walks the machine's XML tree recursively,
 * filling node visuals, axis limits, spindle data and tool holders, and clones the recorded
 * templates into sockets. Saving edits the save session's machine collection in place: it writes
 * end effector templates first, then each non-base axis with its state parameters, machine
 * dimensions and tool blocks. PrepareToolsPos holds the per-block axis remapping that both
 * directions share, with save calling it forward and load calling it with revert set.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;
using System.Threading.Tasks;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using UnityEngine;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MachineScheme;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Application;
using Assets.Scripts.Controller.Common;
using static Assets.Scripts.Model.AxisParameters;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    /// <summary>
    /// Stateless static helper; all shared state lives in AssemblyContext's load and save sessions
    /// and in the SCType trees passed in.
    /// </summary>
    public class SwissTypeMachineData
    {
        /// <summary>
        /// Decides from the scheme's parent item alone: a present parent whose Type begins with
        /// "SwissLathe2ChannelTemplate" counts as this machine, so a variant type name with any
        /// suffix also matches.
        /// </summary>
        public static bool IsSchemeContainsSwissType2FBMachine(SCType scheme)
        {
            // The SCType operands are tested for truthiness directly, the same presence check used
            // for XML nodes throughout this file.
            if (scheme.Parent && scheme.Parent.Type != null && scheme.Parent.Type.StartsWith(@"SwissLathe2ChannelTemplate"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an empty list when the scheme is not a two-channel Swiss machine; otherwise the
        /// list holds the machine first, followed by every end effector built from the collection's
        /// templates.
        /// </summary>
        public static async Task<List<Mechanism>> LoadSwissTypeMachineFromXML(AssemblyDeserializationSession session)
        {
            var loadedMechanisms = new List<Mechanism>();
            try
            {
                // Nothing below runs unless the schema's parent type marks a two-channel Swiss
                // lathe, so other schemes fall through to the empty list.
                if (IsSchemeContainsSwissType2FBMachine(session.Schema))
                {
                    var swissType2FBMachine = new SwissType2FBMachine() { Caption = session.Schema.Caption };
                    // Run before any node data is read, because ReadNodeData looks up nodes on
                    // this machine by type and fills them.
                    swissType2FBMachine.InitNodesAddressables();
                    loadedMechanisms.Add(swissType2FBMachine);
                    //GUID
                    var guidXmlNode = session.Schema.Parent.GetChildById("GUID");
                    // Only a present, non-empty GUID value replaces the machine's own GUID;
                    // otherwise the GUID the new machine object already has is kept.
                    if (guidXmlNode && guidXmlNode.DefaultValue != null && guidXmlNode.DefaultValue.Length > 0)
                    {
                        // Braces are stripped, so "{1A2B}" is stored as "1A2B".
                        swissType2FBMachine.GUID = guidXmlNode.DefaultValue.Replace("{", "").Replace("}", "");
                    }
                    //additional import references
                    var CADFiles = session.Schema.GetCADFileNames(session.XMLSchemeFolder);
                    // The copy flag follows the file list: set when at least one CAD file name is
                    // found, cleared when none are.
                    if (CADFiles.Count > 0)
                    {
                        swissType2FBMachine.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = true;
                        swissType2FBMachine.ImportedFilesDataObject.CADFiles.AddRange(CADFiles);
                    }
                    else
                    {
                        swissType2FBMachine.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = false;
                    }
                    // Must come before ReadNodeData: it fills LoadSession.TemplateEndEffectors,
                    // which ReadToolBlockConnectors reads to clone tools into sockets.
                    LoadEndEffectorsTemplates(loadedMechanisms);
                    // Node reading starts at the load session's schema root, which maps to the
                    // Base node type and recurses from there.
                    await ReadNodeData(swissType2FBMachine, AssemblyContext.LoadSession.Schema);
                }
            }
            catch (Exception ex)
            {
                // Import scheme errors reach the caller; every other exception is logged and the
                // mechanisms gathered so far are still returned.
                if (ex is ImportSchemeException importSchemeEx)
                    throw importSchemeEx;

                MLogger.Error(ex);
            }
            // The list is already complete here; wrapping it in a finished task just yields it to
            // the awaiting caller.
            return await Task.FromResult(loadedMechanisms);
        }

        /// <summary>
        /// Writes the machine into the save session's machine collection and returns that
        /// collection; the schema argument receives only caption, base image, matrix, visual
        /// properties and mechanism info.
        /// </summary>
        public static SCType SaveSwiss2FBMachine(SCType schema, MechanismPresenter machineMechanism)
        {
            var item = AssemblyContext.SaveSession.MachineCollection;
            // The exact-type comparison means only a SwissType2FBMachine itself is saved, not a
            // subclass; in that case the collection is returned untouched.
            if (machineMechanism == null || machineMechanism.Mechanism.GetType() != typeof(SwissType2FBMachine))
                return item;

            // Maps every node to its copied image path; every node looked up by the indexer below,
            // the base node and each axis node, must be a key here or the lookup throws.
            Dictionary<Node, string> imagesPaths =
                MachineSchemeDataConverter.CopyImagesToDestinationFolder(machineMechanism.Mechanism, AssemblyContext.SaveSession.SchemeMainFolder);
            //prepare xml document
            var machineMech = machineMechanism.Mechanism as SwissType2FBMachine;
            schema.Caption = machineMech.Caption;

            //add mechanizm info and visual model
            string baseNodeImagePath = imagesPaths[machineMech.BaseNode];
            // The base image and its matrix are written only when the copied path is non-empty;
            // visual properties are written in either case.
            if (baseNodeImagePath != null && baseNodeImagePath.Length > 0)
            {
                MachineNodeData.AddImageFile(schema, baseNodeImagePath);
                MatrixData.SetMatrix(schema, machineMech.BaseNode.Location, machineMech.BaseNode.VisualModel.Location, baseNodeImagePath, true, true);
            }
            MachineNodeData.SetVisualProperties(schema, machineMech.BaseNode.VisualModel);

            machineMech.SetMechanismInfoToXMLNode(schema);

            //add parameters
            var machineDimensions = item.GetChildByType("MachineDimensions");
            // Each SaveObjectToXML call in this method materialises a template node via
            // MakeObjectByType with an empty caption, and silently does nothing when the lookup
            // returned no node.
            SaveObjectToXML(machineDimensions, null, "");

            var machineStateParams = item.GetChildByType("MachineStateParameters");
            SaveObjectToXML(machineStateParams, null, "");

            // Searched from the collection upward; its text later gets each axis's home value
            // spliced in.
            var toolChangeMachineState = item.FindFirstNodeByTypeInParent("ToolChangeMachineState");

            //load preset mechanizms for tools
            var addedEndEffectors = new List<(EndEffector effector, SCType xmlNode)>(); //cache
            // Shared by reference across all template calls so each call continues from the ID the
            // previous one left.
            int newID = 1; 
            foreach (var eff in AssemblyContext.Assembly.GetMechanisms<EndEffector>())
            {
                // Builds an XML id from the caption, e.g. "Drill 1" becomes "Drill_1" after
                // illegal characters are removed.
                string baseEndEffectorXmlNodeId = eff.Caption.GetStringWithoutIllegalChars().Replace(" ", "_");
                string curEndEffectorXmlNodeId = baseEndEffectorXmlNodeId;
                //make the id unique among the already added templates
                int cnt = 0;
                // Find returns the default (null, null) tuple when nothing matches, so the loop
                // runs while the id is taken, compared case-insensitively; two effectors captioned
                // "Drill 1" get "Drill_1" and "Drill_1_1", a third "Drill_1_2".
                while (!(addedEndEffectors.Find(n => n.xmlNode.Id.Equals(curEndEffectorXmlNodeId, StringComparison.OrdinalIgnoreCase)) is (null, null)))
                {
                    curEndEffectorXmlNodeId = baseEndEffectorXmlNodeId + "_" + (++cnt);
                }
                // Each template is cached with its effector so socket export later can find the
                // template XML by the effector's GUID.
                var toolXMLNode = ToolHolderData.AddSTM_EndEffectorTemplate(eff, curEndEffectorXmlNodeId, item, ref newID);
                addedEndEffectors.Add((eff, toolXMLNode));
            }

            //axis
            foreach (var nd in machineMech.Nodes)
            {
                // The base node was already written into the schema above and has no axis entry.
                if (nd.IsBaseNode())
                    continue;

                // Local function so it can read the loop's node, the images map, the machine
                // dimensions, the state parameters and the template cache; returns the axis XML
                // node, or the missing lookup result when none exists.
                SCType CreateXmlForAxis(string axisId)
                {
                    // The id is "Axis" plus the node type name, e.g. "AxisB"; when the template
                    // has no such node, the node is skipped entirely.
                    var axisNode = item.FindFirstNodeById(axisId);
                    if (!axisNode)
                        return axisNode;

                    // The node type drives every branch below: dimension entries, tool blocks,
                    // spindle data and socket selectors.
                    var nodeType = machineMech.GetNodeTypeByNode(nd);
                    SaveObjectToXML(axisNode, null, "");

                    //prepare mech node image
                    string imagePath = imagesPaths[nd];
                    // Only OSD images get their matrix embedded and an ImageFile child; other
                    // image types leave the axis without an image entry.
                    if (imagePath != null && imagePath.Length > 0 &&
                        imagePath.EndsWith(".osd", StringComparison.OrdinalIgnoreCase))
                    {
                        var imageNode = axisNode.GetChildByType("ImageFile");
                        if (imageNode)
                        {
                            SaveObjectToXML(imageNode, null, "");
                        }
                        else
                        {
                            // A fresh ImageFile child is added when the template has none to
                            // materialise.
                            imageNode = axisNode.AddChildObject("ImageFile");
                        }
                        // The matrix is converted from the left-handed scene to the right-handed
                        // scheme convention before it is written into the OSD file.
                        OSDWriter.SetMatrixToOSD(imagePath, MathUtils.Convert_Matrix_LeftToRight(nd.VisualModel.Location));
                        imageNode.DefaultValue = MachineNodeData.GetFileNameWithParentDir(imagePath);
                    }
                    MachineNodeData.SetVisualProperties(axisNode, nd.VisualModel);

                    //stateparams
                    var stateParam = machineStateParams.GetChildById(axisId + "Pos");
                    // State parameters use the axis id plus "Pos", e.g. "AxisBPos"; a missing
                    // entry makes the later state writes no-ops or, for null-sensitive calls,
                    // depends on it existing.
                    SaveObjectToXML(stateParam, null, "");

                    // Any incoming connection other than Fixed counts as movable, and this flag is
                    // written as the axis's Enabled state.
                    bool isAxisMovable = nd.GetIncomingConnectionType() != Node.ConnectionType.Fixed;

                    //machine dimensions
                    if (nodeType == SwissTypeMachine.STM_NodeType.B)
                    {
                        // The B axis keeps its enable flag and pivot centre under machine
                        // dimensions; ReadNodeData reads the same CenterX/Y/Z back as the node
                        // position.
                        var bAxisNode = machineDimensions.GetChildById("BAxis");
                        if (bAxisNode)
                        {
                            SaveObjectToXML(bAxisNode, null, "");
                            var bAxisNodeEnabled = bAxisNode.GetChildById("Enabled");
                            if (bAxisNodeEnabled)
                            {
                                SaveObjectToXML(bAxisNodeEnabled, isAxisMovable.ToString(), "");
                            }
                            //set center position
                            var nodePosition = MathUtils.ConvertPositionLH2RH(nd.Location.Position);
                            // Position is converted left- to right-handed first; Visible is
                            // removed from each centre entry, unlike the tool offsets which are
                            // hidden explicitly.
                            var bAxisCenterX = bAxisNode.GetChildById("CenterX");
                            SaveObjectToXML(bAxisCenterX, nodePosition.x.FloatToString(), "");
                            bAxisCenterX.RemoveAttributeValue(SCTypeAttribute.Visible);
                            var bAxisCenterY = bAxisNode.GetChildById("CenterY");
                            SaveObjectToXML(bAxisCenterY, nodePosition.y.FloatToString(), "");
                            bAxisCenterY.RemoveAttributeValue(SCTypeAttribute.Visible);
                            var bAxisCenterZ = bAxisNode.GetChildById("CenterZ");
                            SaveObjectToXML(bAxisCenterZ, nodePosition.z.FloatToString(), "");
                            bAxisCenterZ.RemoveAttributeValue(SCTypeAttribute.Visible);
                        }
                    }
                    else if (nodeType == SwissTypeMachine.STM_NodeType.Y2)
                    {
                        // For Y2 the enable flag is the value of the Y2Axis dimension entry itself
                        // rather than a child, matching how ReadNodeData reads it.
                        var y2AxisNode = machineDimensions.GetChildById("Y2Axis");
                        if (y2AxisNode)
                        {
                            SaveObjectToXML(y2AxisNode, isAxisMovable.ToString(), "");
                        }
                    }
                    else if (stateParam)
                    {
                        // Other axes keep their enable flag as an Enabled child of their state
                        // parameter.
                        var posEnabled = stateParam.AddChildObject("Enabled", isAxisMovable.ToString());
                    }
                    // A fixed axis gets a placeholder parameter name of a single space, per the
                    // existing AxisDataContainer note.
                    if (!isAxisMovable)
                    {
                        var param = axisNode.AddChildObject("ParameterName", " "); //AxisDataContainer check
                    }

                    //axis params
                    var movableConnection = nd.GetIncomingMovableConnection();
                    // Limits, scale and direction are written only for a movable axis that really
                    // has a movable connection; a nonzero home is also spliced into the
                    // tool-change state text, so "B(0)" becomes "B(12.5)" for a home of 12.5 on a
                    // B axis.
                    if (isAxisMovable && movableConnection)
                    {
                        //axis parameters
                        MachineAxisData.SaveAxisParameters(stateParam, nd, movableConnection);

                        //set homepos to toolchangeblock
                        if (movableConnection.Home != 0f)
                            toolChangeMachineState.DefaultValue = toolChangeMachineState.DefaultValue.Replace(nodeType.ToString() + "(0)",
                            nodeType.ToString() + "(" + movableConnection.Home + ")");

                        //scale
                        float scale = nd.AxisParameters.Scale * (movableConnection.IsInverted ? -1 : 1);
                        // The effective scale folds inversion into the sign, e.g. Scale 2 on an
                        // inverted connection gives -2; the scale entry is rewritten only when
                        // this differs from the value already in the axis node.
                        MachineAxisData.TryGetScaleParam(axisNode, out float tmpScaleParam);
                        if (scale != tmpScaleParam)
                            MachineAxisData.AddScaleParam(axisNode, nd);

                        //direction
                        if (!MachineAxisData.TryGetDirection(axisNode, out Vector3 tmpDirectionParam))
                            tmpDirectionParam = MathUtils.AxisZ;
                        // A node with no stored direction is compared against Z; the direction is
                        // written only when the right-handed converted direction differs, so a
                        // Z-direction axis stays without a Direction entry.
                        if (movableConnection.Direction.ConvertAnglesLeftCS2RightCS() != tmpDirectionParam)
                        {
                            var directAxisNode = axisNode.GetChildByType("Direction");
                            if (!directAxisNode)
                                directAxisNode = axisNode.AddChildObject("Direction");
                            SaveObjectToXML(directAxisNode, null, "");
                            MachineAxisData.AddDirectionToNode(axisNode, movableConnection.Direction.ConvertAnglesLeftCS2RightCS());
                        }

                        //min
                        var minNode = stateParam.GetChildByType("Min");
                        // Min is always written, updating an existing entry or adding one.
                        if (minNode)
                        {
                            SaveObjectToXML(minNode, movableConnection.Min.FloatToString(), "");
                        }
                        else
                        {
                            stateParam.AddChildObject("Min", movableConnection.Min.FloatToString());
                        }

                        //max
                        if (nodeType == SwissTypeMachine.STM_NodeType.Z2)
                        {
                            // For Z2 the maximum goes to the MaxD machine dimension scaled by
                            // 1/10, e.g. Max 250 is stored as 25, instead of a Max entry in the
                            // state parameter.
                            var subSpindleMachDim = machineDimensions.GetChildById("MaxD");
                            if (subSpindleMachDim)
                            {
                                SaveObjectToXML(subSpindleMachDim, (movableConnection.Max / 10f).FloatToString(), "");
                            }
                            // The Z2 home is written only into an existing InitialValue entry, and
                            // only when it is nonzero and not equal to Max.
                            if (movableConnection.Home != 0f && movableConnection.Max != movableConnection.Home)
                            {
                                var initialValueNode = stateParam.GetChildByType("InitialValue");
                                if (initialValueNode)
                                {
                                    SaveObjectToXML(initialValueNode, movableConnection.Home.FloatToString(), "");
                                }
                            }
                        }
                        else
                        {
                            // Other axes always get Max; InitialValue and DesignTimeValue are
                            // added only when nonzero, so a zero home or design-time value leaves
                            // no entry and loading keeps whatever the connection already holds.
                            stateParam.AddChildObject("Max", movableConnection.Max.FloatToString());
                            if (movableConnection.Home != 0f)
                                stateParam.AddChildObject("InitialValue", movableConnection.Home.FloatToString());
                            if (movableConnection.DesignTimeValue != 0f)
                                stateParam.AddChildObject("DesignTimeValue", movableConnection.DesignTimeValue.FloatToString());
                        }
                    }

                    //parameters for base nodes
                    if (nodeType == SwissTypeMachine.STM_NodeType.C1)
                    {
                        // Spindle axes store holder type, clamp id and spindle matrix under a
                        // child named after the spindle.
                        SaveSpindleDataToXML(machineMech.C1, machineMech.MainSpindle, "MainSpindle", axisNode);
                    }
                    else if (nodeType == SwissTypeMachine.STM_NodeType.X1)
                    {
                        // The X1 axis carries two tool blocks in the same ODTools node: turning
                        // holders under LatheTools and driven sockets under ODDriveTools.
                        var odToolsNode = axisNode.GetChildById("ODTools");
                        SaveObjectToXML(odToolsNode, null, "");
                        CommitToolBlocksToXmlNode(machineMech.X1TurnBlockNode.GetChilds(true), odToolsNode,
                            "LatheTools", "TODToolParams", "ODTurnToolsBlock", "ODTurnTools", "TODTurnTool", (pos) =>
                            {
                                // Each block passes its own ToolsBlockNode to PrepareToolsPos so
                                // the block's axis remapping is applied on export.
                                return PrepareToolsPos(machineMech, machineMech.X1TurnBlockNode, pos);
                            });
                        CommitToolBlocksToXmlNode(machineMech.X1DriveBlockNode.GetChilds(true), odToolsNode,
                            "ODDriveTools", "TODToolParams", "ODDriveToolsBlock", "ODDriveTools", "TMachineNode", (pos) =>
                            {
                                return PrepareToolsPos(machineMech, machineMech.X1DriveBlockNode, pos);
                            });
                    }
                    else if (nodeType == SwissTypeMachine.STM_NodeType.B)
                    {
                        // Only one axial block is saved: the main block when it has child nodes,
                        // otherwise the sub block, mirroring the MainAxialTools test on load.
                        var axialBlockNode = axisNode.GetChildById("AxialBlock");
                        var axialNodes = machineMech.BTools1BlockNode.GetChilds(true);
                        // An empty main block sends control to the sub block even if that one is
                        // empty too.
                        if (axialNodes.Count > 0)
                        {
                            //MainAxialTools
                            CommitToolBlocksToXmlNode(axialNodes, axialBlockNode,
                            "AxialTools", "TAxialToolParams", "AxialBlockNode", "MainAxialTools", "TMainAxialTool", (pos) =>
                            {
                                return PrepareToolsPos(machineMech, machineMech.BTools1BlockNode, pos);
                            });
                            SaveObjectToXML(axialBlockNode, null, "");
                        }
                        else
                        {
                            //SubAxialTools
                            CommitToolBlocksToXmlNode(machineMech.BTools2BlockNode.GetChilds(true), axialBlockNode,
                            "AxialTools", "TAxialToolParams", "AxialBlockNode", "SubAxialTools", "TSubAxialTool", (pos) =>
                            {
                                return PrepareToolsPos(machineMech, machineMech.BTools2BlockNode, pos);
                            });
                            SaveObjectToXML(axialBlockNode, null, "");
                        }
                    }
                    else if (nodeType == SwissTypeMachine.STM_NodeType.Y2)
                    {
                        // Y2 sockets are written under the CounterToolsBlock child of the axis
                        // node.
                        var counterToolsBlockNode = axisNode.GetChildById("CounterToolsBlock");
                        CommitToolBlocksToXmlNode(machineMech.Y2SocketsBlockNode.GetChilds(true), counterToolsBlockNode,
                            "CounterTools", "TCntToolParams", "CounterToolsBlock", "CounterTools", "TMachineNode", (pos) =>
                            {
                                return PrepareToolsPos(machineMech, machineMech.Y2SocketsBlockNode, pos);
                            });
                    }
                    else if (nodeType == SwissTypeMachine.STM_NodeType.C2)
                    {
                        // C2 holds the sub spindle, saved the same way as the main spindle on C1.
                        SaveSpindleDataToXML(machineMech.C2, machineMech.SubSpindle, "SubSpindle", axisNode);
                    }
                    else if (nodeType == SwissTypeMachine.STM_NodeType.Z2)
                    {
                        // Z2 sockets are written under SubSpindleTools, which serves both as the
                        // parent and, by matching id, as the block node inside the commit
                        // function.
                        var subSpindleToolsNode = axisNode.GetChildById("SubSpindleTools");
                        CommitToolBlocksToXmlNode(machineMech.Z2SocketsBlockNode.GetChilds(true), subSpindleToolsNode,
                            "SubTools", "TODToolParams", "SubSpindleTools", "SubSpindleTools", "TMachineNode", (pos) =>
                            {
                                return PrepareToolsPos(machineMech, machineMech.Z2SocketsBlockNode, pos);
                            });
                        SaveObjectToXML(subSpindleToolsNode, null, "");
                    }

                    // The local functions below are declared after this return but are reachable
                    // from the branches above.
                    return axisNode;

                    // Hides and zeros the named parameters of a machine-dimension tools entry; a
                    // null id list or a missing entry changes nothing.
                    void ResetMachineDimToolsValues(string machineDimToolsId, string[] paramIds)
                    {
                        if (paramIds == null)
                            return;
                        var machineDimToolsNode = machineDimensions.GetChildById(machineDimToolsId);
                        if (!machineDimToolsNode)
                            return;
                        foreach (var paramId in paramIds)
                        {
                            var paramNode = machineDimToolsNode.GetChildById(paramId);
                            if (paramNode)
                            {
                                // Visible is set to "False" before the value is materialised as
                                // "0".
                                paramNode.SetAttributeValue(SCTypeAttribute.Visible, (SCTypeAttributeValue)"False");
                                SaveObjectToXML(paramNode, "0", "");
                            }
                        }
                    }

                    // Writes one model tool block in two places: positions and enable flags into
                    // the machine-dimension tool templates, and socketed end effectors into the
                    // axis's tool holder templates.
                    void CommitToolBlocksToXmlNode(List<Node> toolsBlockChildNodes, SCType toolsBlockNodeParent, string machineDimToolsId, 
                        string machineDimToolTemplateType, string toolsBlockName, string toolsNodeName, string toolNodeTemplateType,
                        Func<Vector3, Vector3> prepareToolPos)
                    {
                        // The dimension entry is materialised even when the model block is empty,
                        // so its templates are still marked disabled below.
                        var machineDimToolsNode = machineDimensions.GetChildById(machineDimToolsId);
                        SaveObjectToXML(machineDimToolsNode, null, "");

                        //reset the block offsets in the machine dimensions
                        ResetMachineDimToolsValues(machineDimToolsId,
                        new string[] { "OffsetX", "OffsetY", "OffsetZ", "Step", "StepY", "Thickness"});

                        //commit tool positions
                        var toolXmlNodeList = machineDimToolsNode.GetChildsByType(machineDimToolTemplateType, false);
                        // Templates and model children are paired by index; with 3 templates and 2
                        // children, the first two get N, X, Y, Z and Enabled "True", and the third
                        // gets Enabled "False".
                        for (int i = 0; i < toolXmlNodeList.Count; i++)
                        {
                            var toolXmlNode = toolXmlNodeList[i];
                            SaveObjectToXML(toolXmlNode, null, "");
                            // Indices beyond the model's child count mark surplus templates as
                            // disabled.
                            if (i < toolsBlockChildNodes.Count)
                            {
                                var toolBlockChildNd = toolsBlockChildNodes[i];
                                // The translation is converted to right-handed coordinates before
                                // the block-specific remapping.
                                Vector3 tmpPos = MathUtils.ConvertPositionLH2RH(MathUtils.ExtractTranslationFromMatrix(toolBlockChildNd.Location));
                                var tmpRot = toolBlockChildNd.Location.Rotation.eulerAngles.ConvertAnglesLeftCS2RightCS();
                                // Applies the forward remapping for this block; loading reverses
                                // it through PrepareToolsPos with revert set.
                                tmpPos = prepareToolPos.Invoke(tmpPos);
                                //N
                                if (toolBlockChildNd is SocketNode toolSocket)
                                {
                                    // N is written for sockets and tool holders only; other child
                                    // node types get positions but no N.
                                    toolXmlNode.AddChildObject("N", toolSocket.N.ToString());
                                }
                                else if (toolBlockChildNd is ToolHolderNode toolHolder)
                                {
                                    toolXmlNode.AddChildObject("N", toolHolder.N.ToString());
                                }
                                //position
                                toolXmlNode.AddChildObject("X", tmpPos.x.FloatToString());
                                toolXmlNode.AddChildObject("Y", tmpPos.y.FloatToString());
                                toolXmlNode.AddChildObject("Z", tmpPos.z.FloatToString());

                                // Enabled is updated in place when the template has it, otherwise
                                // added, so each template ends with exactly one effective value.
                                var tmpEnabled = toolXmlNode.GetChildByType("Enabled");
                                if (tmpEnabled)
                                {
                                    SaveObjectToXML(tmpEnabled, "True", "");
                                }
                                else
                                {
                                    toolXmlNode.AddChildObject("Enabled", "True");
                                }
                            }
                            else
                            {
                                //parameter Enabled="False"
                                var tmpEnabled = toolXmlNode.GetChildByType("Enabled");
                                // Same in-place-or-add rule as above, but with "False".
                                if (tmpEnabled)
                                {
                                    SaveObjectToXML(tmpEnabled, "False", "");
                                }
                                else
                                {
                                    toolXmlNode.AddChildObject("Enabled", "False");
                                }
                            }
                        }

                        // The holder templates are touched only when the model block has children;
                        // an empty block leaves them as they are.
                        if (toolsBlockChildNodes.Count > 0)
                        {
                            //add section to xml if not exists
                            var toolsBlockNodeXmlType = toolsBlockNodeParent.IsEqualId(toolsBlockName) ? toolsBlockNodeParent : toolsBlockNodeParent.GetChildById(toolsBlockName);
                            // The block node may be the parent itself when its id already matches,
                            // as for Z2 where both names are "SubSpindleTools".
                            SaveObjectToXML(toolsBlockNodeXmlType, null, "");
                            // Same self-or-child resolution one level down for the node that holds
                            // the holder templates.
                            var toolNodeParentXmlType = toolsBlockNodeXmlType.IsEqualId(toolsNodeName) ? toolsBlockNodeXmlType : toolsBlockNodeXmlType.GetChildById(toolsNodeName);
                            SaveObjectToXML(toolNodeParentXmlType, null, "");

                            //get holder tamplace children list
                            var toolsBlockXmlNodeList = toolNodeParentXmlType.GetChildsByType(toolNodeTemplateType, false);

                            //commit tool holders
                            for (int i = 0; i < toolsBlockChildNodes.Count; i++)
                            {
                                // Pairs model child i with holder template i, so the template list
                                // must have at least as many entries as the block has children.
                                var toolBlockChildNode = toolsBlockChildNodes[i];
                                // No bound check here: a block with more children than holder
                                // templates fails on this index.
                                var curXmlTCPTemplate = toolsBlockXmlNodeList[i];
                                string curXmlTCPTemplateCaption = curXmlTCPTemplate.Caption;

                                //add tools to sockets
                                if (toolBlockChildNode is SocketNode toolSocket && addedEndEffectors.Count > 0)
                                {
                                    // Socket templates are materialised only when there is at
                                    // least one cached end effector template to place.
                                    SaveObjectToXML(curXmlTCPTemplate, null, "");

                                    //find child for sockets
                                    SCType socketsParentXmlType = null;
                                    // Tracks whether any end effector was placed, so the selector
                                    // node is materialised only when it was really changed.
                                    bool hasChangedXmlSomething = false;
                                    // Only X1, Y2 and Z2 have a selector node; any other node type
                                    // leaves it null and the socket is skipped.
                                    switch (nodeType)
                                    {
                                        case SwissTypeMachine.STM_NodeType.X1:
                                            socketsParentXmlType = curXmlTCPTemplate.GetChildByType("ODBlockSelector");
                                            break;
                                        case SwissTypeMachine.STM_NodeType.Y2:
                                            socketsParentXmlType = curXmlTCPTemplate.GetChildByType("BackBlockSelector");
                                            break;
                                        case SwissTypeMachine.STM_NodeType.Z2:
                                            socketsParentXmlType = curXmlTCPTemplate.GetChildByType("SubBlockSelector");
                                            break;
                                    }
                                    // A socket template without the expected selector skips this
                                    // socket; later sockets are still processed.
                                    if (!socketsParentXmlType)
                                        continue;
                                    // Direct children of the socket are checked; only those owned
                                    // by an EndEffector are exported.
                                    foreach (var tcp in toolSocket.GetChilds(false))
                                    {
                                        // Children owned by anything other than an end effector
                                        // are ignored.
                                        if ((tcp.Owner as EndEffector) is EndEffector endEffector)
                                        {
                                            //create clone TTCPTemplate_1 with own unique id
                                            var tmpTcpHolderXmlType = addedEndEffectors.Find(e => e.effector.GUID.Equals(endEffector.GUID, StringComparison.OrdinalIgnoreCase));
                                            // An effector without a cached template, matched by
                                            // GUID case-insensitively, is skipped; a default
                                            // (null, null) tuple means no match.
                                            if (tmpTcpHolderXmlType is (null, null))
                                                continue;
                                            // Set before any XML is added, since the additions
                                            // below always change the selector.
                                            hasChangedXmlSomething = true;
                                            // The entry id is the template id plus "Block", e.g.
                                            // "Drill_1Block"; the same string is used as the
                                            // ActiveNode value.
                                            string newXmlTemplateId = tmpTcpHolderXmlType.xmlNode.Id + "Block";
                                            //add template parrent
                                            var curTCPCollItemType = socketsParentXmlType.AddChildType(newXmlTemplateId, null, tmpTcpHolderXmlType.xmlNode.Id);
                                            // The new entry takes the object type of the socket
                                            // template so it is written in the same XML form.
                                            curTCPCollItemType.XMLObjectType = curXmlTCPTemplate.XMLObjectType;
                                            //add holder params if needed (XMLScheme_STM)
                                            if ((nodeType == SwissTypeMachine.STM_NodeType.Y2))
                                            {
                                                //<HolderParams Channel="1" XAxisID="AxisX2" YAxisID="AxisY2" ZAxisID="AxisZ2"/>
                                                var holderParams = curTCPCollItemType.AddChildObject("HolderParams");
                                                // Y2 entries name the second channel's X, Y and Z
                                                // axes as their holder axes.
                                                holderParams.AddChildObject("Channel", "1");
                                                holderParams.AddChildObject("XAxisID", "AxisX2");
                                                holderParams.AddChildObject("YAxisID", "AxisY2");
                                                holderParams.AddChildObject("ZAxisID", "AxisZ2");
                                            }
                                            //<HolderParams Channel="1" XAxisID="AxisX1" YAxisID="AxisX2" ZAxisID="AxisZ2"/>
                                            else if ((nodeType == SwissTypeMachine.STM_NodeType.Z2))
                                            {
                                                // Z2 entries combine X1, X2 and Z2 as holder axes.
                                                var holderParams = curTCPCollItemType.AddChildObject("HolderParams");
                                                holderParams.AddChildObject("Channel", "1");
                                                holderParams.AddChildObject("XAxisID", "AxisX1");
                                                holderParams.AddChildObject("YAxisID", "AxisX2");
                                                holderParams.AddChildObject("ZAxisID", "AxisZ2");
                                            }
                                            //active node
                                            var activeNode = socketsParentXmlType.GetChildByType("ActiveNode");
                                            // ActiveNode is created once per selector, given the
                                            // template's object type and moved to the front of the
                                            // selector's children.
                                            if (!activeNode)
                                            {
                                                activeNode = socketsParentXmlType.AddChildObject("ActiveNode");
                                                activeNode.XMLObjectType = curXmlTCPTemplate.XMLObjectType;
                                                socketsParentXmlType.SetChildAsFirst(activeNode);
                                            }
                                            // Only an effector flagged active overwrites
                                            // ActiveNode; with several active effectors in one
                                            // socket, the last one processed wins.
                                            if (endEffector.IsActiveEffector)
                                            {
                                                activeNode.DefaultValue = tmpTcpHolderXmlType.xmlNode.Id + "Block";
                                            }
                                        }
                                    }
                                    // Both conditions must hold: the selector is still a type node
                                    // and something was added, so an untouched or already
                                    // materialised selector is left alone.
                                    if (socketsParentXmlType.Mode == XMLMode.IsSCType & hasChangedXmlSomething)
                                    {
                                        SaveObjectToXML(socketsParentXmlType, null, "");
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs the export for this node with its axis id; the returned node is not used
                // here.
                CreateXmlForAxis("Axis" + machineMech.GetNodeTypeByNode(nd));
            }
            // The collection is returned after all templates and axes have been written into it.
            return item;
        }

        /// <summary>
        /// Creates one end effector per template item in the load session's collection and records
        /// each pair in TemplateEndEffectors for later cloning into sockets.
        /// </summary>
        private static void LoadEndEffectorsTemplates(List<Mechanism> loadedMechanisms)
        {
            // Every collection item is inspected; the machine's own item is skipped below.
            foreach (SCType item in AssemblyContext.LoadSession.SCCollectionItems)
            {
                // The schema's parent is the machine item itself, so it never becomes an end
                // effector.
                if (item != AssemblyContext.LoadSession.Schema.Parent)
                {
                    //check tool blocks
                    bool isToolEndEffector = false;
                    // An item counts as a tool template when any direct child id contains "Tool"
                    // or "MovableAxis", compared case-sensitively; the first hit ends the scan.
                    foreach (var scSubItem in item.Childs)
                    {
                        if (scSubItem.Id.Contains("Tool") || scSubItem.Id.Contains("MovableAxis"))
                        {
                            isToolEndEffector = true;
                            break;
                        }
                    }
                    //Template for End effector found, create EndEffector
                    if (isToolEndEffector)
                    {
                        // Holder info is read from the MovableAxis child for composite effectors
                        // and from the item itself otherwise; connection places are added to
                        // effectorBase accordingly.
                        SCType childNodeForHolderInfo;
                        EndEffector newEndEffector;
                        Node effectorBase;
                        // A MovableAxis child turns the template into a composite effector whose
                        // spot axis carries the connection places.
                        SCType axisNode = item.GetChildById("MovableAxis");
                        if (axisNode)
                        {
                            childNodeForHolderInfo = axisNode;
                            newEndEffector = new CompositeEndEffector()
                            {
                                Caption = item.Caption
                            };
                            // The spot axis, not the base node, receives the TCP connection places
                            // set up below.
                            effectorBase = ((CompositeEndEffector)newEndEffector).SpotAxis;
                            ToolBlockData.LoadCompositeEndEffectorSpotAxisData(AssemblyContext.LoadSession.Schema, (CompositeEndEffector)newEndEffector,
                                axisNode, AssemblyContext.LoadSession.XMLSchemeFolder, true, 1);
                        }
                        else
                        {
                            // Plain effectors read holder children from the template item and
                            // place TCPs on their base node.
                            childNodeForHolderInfo = item;
                            newEndEffector = new EndEffector()
                            {
                                Caption = item.Caption
                            };
                            effectorBase = newEndEffector.BaseNode;
                        }

                        // Added both to the returned mechanisms and to the session's template list
                        // that ReadToolBlockConnectors clones from.
                        loadedMechanisms.Add(newEndEffector);
                        // The XML item is kept with the effector so sockets can find it by the
                        // item's Id as a node type.
                        AssemblyContext.LoadSession.TemplateEndEffectors.Add((item, newEndEffector));
                        //visual model
                        SCType imageFileNode = item.GetChildByType("ImageFile");
                        // Visuals are applied to the effector's base node even for composite
                        // effectors.
                        if (imageFileNode)
                        {
                            // The returned task is discarded, so this method does not wait for the
                            // visual model to finish loading.
                            _ = MachineSchemeDataConverter.InitVisualModel(newEndEffector.BaseNode, AssemblyContext.LoadSession.MachineDimmensions,
                            AssemblyContext.LoadSession.XMLSchemeFolder, imageFileNode.DefaultValue);
                        }
                        //apply visual properties
                        if (MachineNodeData.GetVisualProperties(item, out Color tmpSkinColor,
                            out float tmpTransparence, out bool tmpVisibility))
                        {
                            // Visual properties override the defaults only when the template
                            // provides them.
                            newEndEffector.BaseNode.VisualModel.SkinColor = tmpSkinColor;
                            newEndEffector.BaseNode.VisualModel.Transparence = tmpTransparence;
                            newEndEffector.BaseNode.VisualModel.Visibility = tmpVisibility;
                        }
                        //load end effector holder type
                        var holderNode = ToolBlockData.LoadEndEffectorHolderTypeFromXMLNode(childNodeForHolderInfo, newEndEffector);
                        // Without a holder type node the effector keeps its existing connection
                        // places unchanged.
                        if (holderNode)
                        {
                            // Each child of the holder's type defines one TCP place: its count
                            // sets how many places exist and each child's matrix positions one
                            // place.
                            var childs = childNodeForHolderInfo.GetChildsByType(holderNode.Type);
                            //add connectors if needed
                            var connectorPlaces = effectorBase.GetOutcomingConnectionPlaces();
                            // Adds places to make up the difference, e.g. one existing place and
                            // three holder children add two.
                            if (connectorPlaces.Count != childs.Count)
                            {
                                effectorBase.AddNewEmptyConnectionPlaces(childs.Count - connectorPlaces.Count);
                            }
                            //set connector info from child nodes
                            connectorPlaces = effectorBase.GetOutcomingConnectionPlaces();
                            // After the adjustment, place k takes position and rotation from
                            // holder child k.
                            for (int k = 0; k < connectorPlaces.Count; k++)
                            {
                                // Each place takes its matrix from the matching holder child, via
                                // that child's axis-node matrix helpers.
                                connectorPlaces[k].Location.Position = childs[k].GetMatrix_Pos_FromAxisNode();
                                connectorPlaces[k].Location.Rotation = childs[k].GetMatrix_Rot_FromAxisNode();
                            }
                            // Caption numbering starts at 1, but the first place gets no suffix.
                            int curConnCntr = 1;
                            foreach (var conn in connectorPlaces)
                            {
                                // With three places the captions are the localized TCP text, then
                                // the same text with " 2" and " 3" appended.
                                conn.Caption = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextTCP) +
                                    (curConnCntr > 1 ? " " + curConnCntr : "");
                                curConnCntr++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads one XML node into the matching machine node, then recurses into all XML children;
        /// the root "Schema" maps to the Base node.
        /// </summary>
        private static async Task ReadNodeData(SwissType2FBMachine swissTypeMachine, SCType xmlNode)
        {
            // All shared lookups (machine dimensions, state parameters, scheme folder) come from
            // the current load session.
            var assembly = AssemblyContext.LoadSession;
            // The node type comes from the XML type name, except the schema root, which is always
            // the base node.
            var nodeType = xmlNode.IsEqualType("Schema") ?
                SwissTypeMachine.STM_NodeType.Base : SwissType2FBMachine.GetNodeTypeByNodeName(xmlNode.Type);
            // An unrecognised XML type is logged and its whole subtree is skipped, since the
            // recursion below is never reached.
            if (nodeType == SwissTypeMachine.STM_NodeType.Unknown)
            {
                MLogger.Log("[ReadNodeData] Finded unknown type " + xmlNode.Id, LogLevels.Info, true);
                return;
            }

            //get Node
            var nd = swissTypeMachine.GetNodeByNodeType(nodeType);

            //visual properties first time set (default images)
            var imageFileNode = xmlNode.GetChildByType("ImageFile");
            if (imageFileNode)
            {
                // The default image is loaded first and awaited, so visual properties applied next
                // act on the loaded model.
                await MachineSchemeDataConverter.InitVisualModel(nd, assembly.MachineDimmensions,
                    assembly.XMLSchemeFolder, imageFileNode.DefaultValue);
            }

            //apply visual properties
            if (MachineNodeData.GetVisualProperties(xmlNode, out Color tmpSkinColor,
                out float tmpTransparence, out bool tmpVisibility))
            {
                // Visual properties from XML override the image's defaults only when present.
                nd.VisualModel.SkinColor = tmpSkinColor;
                nd.VisualModel.Transparence = tmpTransparence;
                nd.VisualModel.Visibility = tmpVisibility;
            }

            //is axis enabled in schema
            var machineStatePosNode = assembly.MachineStateParameters.GetChildByType("Axis" + nodeType + "Pos");
            // Two state entries are used: one keyed by node type ("AxisB" plus "Pos") for control
            // settings and one keyed by the XML type for limits and enable flag.
            var nodeState = assembly.MachineStateParameters.GetChildByType(xmlNode.Type + "Pos");

            //fix the axis if it is disabled in xml
            SCType disableEnableAxisNode = null;
            // The enable flag location mirrors the save side: BAxis/Enabled for B, the Y2Axis
            // entry itself for Y2, and the state entry's Enabled child otherwise.
            if (nodeType == SwissTypeMachine.STM_NodeType.B)
            {
                // For B the machine dimensions also hold the pivot centre, which becomes the node
                // position.
                var bAxisNode = assembly.MachineDimmensions.GetChildByType("BAxis");
                if (bAxisNode)
                {
                    // B's enable flag sits under the BAxis dimension entry, as written on save.
                    disableEnableAxisNode = bAxisNode.GetChildByType("Enabled");
                    //set position
                    Vector3 tmpPos = Vector3.zero;
                    // Each missing or unparsable centre component stays 0, e.g. only CenterX "50"
                    // yields (50, 0, 0) before the right- to left-handed conversion.
                    var tmpCenterX = bAxisNode.GetChildByType("CenterX");
                    if (tmpCenterX && MathUtils.ParseStrToFloat(tmpCenterX.DefaultValue, out float resX))
                        tmpPos.x = resX;
                    var tmpCenterY = bAxisNode.GetChildByType("CenterY");
                    if (tmpCenterY && MathUtils.ParseStrToFloat(tmpCenterY.DefaultValue, out float resY))
                        tmpPos.y = resY;
                    var tmpCenterZ = bAxisNode.GetChildByType("CenterZ");
                    if (tmpCenterZ && MathUtils.ParseStrToFloat(tmpCenterZ.DefaultValue, out float resZ))
                        tmpPos.z = resZ;

                    // The centre was stored right-handed, so it is converted back to left-handed
                    // scene space.
                    nd.Location.Position = MathUtils.ConvertPositionRH2LH(tmpPos);

                }
            }
            else if (nodeType == SwissTypeMachine.STM_NodeType.Y2)
            {
                // For Y2 the whole Y2Axis entry holds the enable flag as its value.
                disableEnableAxisNode = assembly.MachineDimmensions.GetChildByType("Y2Axis");
            }
            else if (nodeState)
            {
                // Other axes read their Enabled child of the state entry keyed by XML type.
                disableEnableAxisNode = nodeState.GetChildByType("Enabled");
            }
            // Only the exact, case-sensitive value "False" disables an axis; "false" or any other
            // text leaves it as loaded.
            if (disableEnableAxisNode && disableEnableAxisNode.DefaultValue.Equals("False"))
            {
                // A disabled axis is reconnected to its parent with a Fixed connection, which is
                // what the save side reads back as not movable.
                nd.ConnectToNode(nd.GetParent(), Node.ConnectionType.Fixed);
            }

            //move parameters
            var curConnPlace = nd.GetIncomingConnectionPlace();
            // The limit and control settings below are read only when the incoming place is
            // occupied by a MovableConnection.
            if (curConnPlace && !curConnPlace.IsEmpty() && curConnPlace.Connection is MovableConnection movableConn)
            {
                // Scale and direction come from the axis node itself, direction converted from
                // right- to left-handed angles.
                MachineAxisData.ReadScaleParam(xmlNode, nd);
                if (MachineAxisData.TryGetDirection(xmlNode, out Vector3 direction))
                {
                    movableConn.Direction = direction.ConvertAnglesRightCS2LeftCS();
                }
                // Each limit is applied only when present and parseable; otherwise the connection
                // keeps its current value.
                var strVal = nodeState.GetChildDefaultValue("Min");
                if (strVal.Length > 0 && MathUtils.ParseStrToFloat(strVal, out float val))
                {
                    movableConn.Min = val;
                }
                strVal = nodeState.GetChildDefaultValue("Max");
                if (strVal.Length > 0 && MathUtils.ParseStrToFloat(strVal, out val))
                {
                    movableConn.Max = val;
                }
                strVal = nodeState.GetChildDefaultValue("DesignTimeValue");
                if (strVal.Length > 0 && MathUtils.ParseStrToFloat(strVal, out val))
                {
                    movableConn.DesignTimeValue = val;
                }
                strVal = nodeState.GetChildDefaultValue("InitialValue");
                if (strVal.Length > 0 && MathUtils.ParseStrToFloat(strVal, out val))
                {
                    movableConn.Home = val;
                }

                //load AxisControl settings
                strVal = machineStatePosNode.GetChildDefaultValue("AxisControl");
                // AxisControl matches one of three enum names ignoring case; an empty or unmatched
                // value leaves the current control mode.
                if (strVal.Length > 0)
                {
                    // Matching is by the enum member's name text, so the stored string must be
                    // exactly "Continues", "Indexed" or "Manual" in any letter case.
                    if (strVal.Equals(AxisControl.Continues.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        nd.AxisParameters.Control = AxisControl.Continues;
                    }
                    else if (strVal.Equals(AxisControl.Indexed.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        nd.AxisParameters.Control = AxisControl.Indexed;
                    }
                    else if (strVal.Equals(AxisControl.Manual.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        nd.AxisParameters.Control = AxisControl.Manual;
                    }
                }
                // HasBrake is true only for "true" in any letter case; any other non-empty value
                // sets it false.
                strVal = machineStatePosNode.GetChildDefaultValue("HasBrake");
                if (strVal.Length > 0)
                {
                    // Lower-casing both sides gives a case-insensitive comparison with "true".
                    nd.AxisParameters.HasBrake = strVal.ToLower().Equals("True".ToLower());
                }
                strVal = machineStatePosNode.GetChildDefaultValue("SupportShortestPathRotation");
                if (strVal.Length > 0)
                {
                    // Same rule as HasBrake: only a case-insensitive "True" enables it, and an
                    // empty value leaves it unchanged.
                    nd.AxisParameters.SupportShortestPathRotation = strVal.Equals("True", StringComparison.OrdinalIgnoreCase);
                }
            }

            //read axis specific node data
            if (nodeType == SwissTypeMachine.STM_NodeType.C1)
            {
                // Spindle data is read from the child named after the spindle, the counterpart of
                // SaveSpindleDataToXML.
                ReadSpindleData(swissTypeMachine.C1, xmlNode, swissTypeMachine.MainSpindle, "MainSpindle");
            }
            else if (nodeType == SwissTypeMachine.STM_NodeType.X1)
            {
                // The X1 turning block gets ToolHolderNodes (no socket template), the drive block
                // gets SocketNodes matched to "ODDriveSocket" plus an index.
                ReadToolBlockConnectors(swissTypeMachine.X1TurnBlockNode, xmlNode, "LatheTools");
                // Drive sockets are looked up in the XML by "ODDriveSocket" plus their one-based
                // index.
                ReadToolBlockConnectors(swissTypeMachine.X1DriveBlockNode, xmlNode, "ODDriveTools","ODDriveSocket");
            }
            else if (nodeType == SwissTypeMachine.STM_NodeType.B)
            {
                // The presence of a MainAxialTools node anywhere below decides which of the two
                // axial blocks is filled; both read the same AxialTools dimension entry.
                if (xmlNode.FindFirstNodeByType("MainAxialTools"))
                {
                    //MainAxialTools
                    ReadToolBlockConnectors(swissTypeMachine.BTools1BlockNode, xmlNode, "AxialTools");
                }
                else
                {
                    //SubAxialTools
                    ReadToolBlockConnectors(swissTypeMachine.BTools2BlockNode, xmlNode, "AxialTools");
                }
            }
            else if (nodeType == SwissTypeMachine.STM_NodeType.Y2)
            {
                // Y2 sockets match XML nodes "BackSocket1", "BackSocket2" and so on.
                ReadToolBlockConnectors(swissTypeMachine.Y2SocketsBlockNode, xmlNode, "CounterTools", "BackSocket");
            }
            else if (nodeType == SwissTypeMachine.STM_NodeType.Z2)
            {
                // Z2 sockets match XML nodes "SubSocket1", "SubSocket2" and so on.
                ReadToolBlockConnectors(swissTypeMachine.Z2SocketsBlockNode, xmlNode, "SubTools", "SubSocket");
            }
            else if (nodeType == SwissTypeMachine.STM_NodeType.C2)
            {
                // C2 reads the sub spindle the same way C1 reads the main spindle.
                ReadSpindleData(swissTypeMachine.C2, xmlNode, swissTypeMachine.SubSpindle, "SubSpindle");
            }

            //for child nodes
            foreach (var node in xmlNode.Childs)
            {
                // Children are read one after another, each awaited before the next, in document
                // order.
                await ReadNodeData(swissTypeMachine, node);
            }
        }

        /// <summary>
        /// Fills the spindle socket's holder type and clamp id and places the spindle's parent node
        /// from the XML matrix.
        /// </summary>
        private static void ReadSpindleData(Node spindleParentNd, SCType xmlNode, ToolWorkpieceSocket spindleSocket, string spindleTypeName)
        {
            // A missing spindle child leaves the socket and node unchanged.
            var xmlAxis_C1 = xmlNode.GetChildByType(spindleTypeName);
            if (!xmlAxis_C1)
                return;
            //read data
            var tmpSCType = xmlAxis_C1.GetChildByType("HolderType");
            // An empty holder type value keeps the current type.
            if (tmpSCType && tmpSCType.DefaultValue != null && tmpSCType.DefaultValue.Length > 0)
            {
                // Only the two lathe spindle names are recognised, ignoring case; any other
                // non-empty text becomes Unknown.
                if (tmpSCType.DefaultValue.Equals(ToolWorkpieceSocket.SocketHolderType.LeftLatheSpindle.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    spindleSocket.HolderType = ToolWorkpieceSocket.SocketHolderType.LeftLatheSpindle;
                }
                else if (tmpSCType.DefaultValue.Equals(ToolWorkpieceSocket.SocketHolderType.RightLatheSpindle.ToString(),
                    StringComparison.OrdinalIgnoreCase))
                {
                    spindleSocket.HolderType = ToolWorkpieceSocket.SocketHolderType.RightLatheSpindle;
                }
                else
                {
                    // Unrecognised text maps to Unknown rather than keeping the previous value.
                    spindleSocket.HolderType = ToolWorkpieceSocket.SocketHolderType.Unknown;
                }
            }
            // The clamp id is copied verbatim when present and non-empty.
            tmpSCType = xmlAxis_C1.GetChildByType("DefaultClampID");
            if (tmpSCType && tmpSCType.DefaultValue != null && tmpSCType.DefaultValue.Length > 0)
            {
                spindleSocket.DefaultClampID = tmpSCType.DefaultValue;
            }

            //position
            spindleParentNd.Location.Position = xmlAxis_C1.Parent.GetMatrix_Pos_FromAxisNode();
            // The matrix is read from the spindle entry's parent, the axis node, matching where
            // SaveSpindleDataToXML writes it.
            spindleParentNd.Location.Rotation = xmlAxis_C1.Parent.GetMatrix_Rot_FromAxisNode();
        }

        /// <summary>
        /// Creates one tool holder or socket per enabled "Tool…" entry of the named
        /// machine-dimension tools and places it; sockets also receive clones of matching end
        /// effector templates.
        /// </summary>
        private static void ReadToolBlockConnectors(ToolsBlockNode toolsBlockNode, SCType xmlNode, string machineDimToolsName,
            string xmlNodeSocketIdTemplate = null)
        {
            // The block's parent is the axis node, whose Fixed state marks an axis without this
            // tool block.
            var tcpBlockParrentNd = toolsBlockNode.GetParent();
            // Passing a socket id prefix switches from ToolHolderNode to SocketNode creation and
            // enables end effector attachment.
            bool isSocketsPlace = xmlNodeSocketIdTemplate != null;
            // The dimension entry is found by type, unlike the save side which looks it up by id.
            var machineDimTools = AssemblyContext.LoadSession.MachineDimmensions.GetChildByType(machineDimToolsName);
            // A missing entry on a fixed axis disables the block; a missing entry on a movable
            // axis continues into the loop below, which needs the entry to exist.
            if (!machineDimTools &&
                tcpBlockParrentNd.GetIncomingConnectionType() == Node.ConnectionType.Fixed)
            {
                //tools block not exists (rare case)
                toolsBlockNode.Enabled = false;
                return;
            }
            // Counts only enabled entries, so holder names and socket lookups are numbered without
            // gaps.
            int nodesCount = 0;
            // Only direct children of the dimension entry are scanned.
            foreach (var machNode in machineDimTools.Childs)
            {
                //check for ToolXXX
                if (machNode.Type != null && machNode.Type.StartsWith(@"Tool"))
                {
                    // Enabled is tested against the entry's own child, as written by
                    // CommitToolBlocksToXmlNode on save.
                    var tmpBoolEn = machNode.GetChildByType("Enabled");
                    // An entry is used when Enabled is absent or holds anything but "False"
                    // (ignoring case); an Enabled child with a null value counts as disabled.
                    if (!tmpBoolEn || (tmpBoolEn && tmpBoolEn.DefaultValue != null &&
                        !tmpBoolEn.DefaultValue.Equals("False", StringComparison.OrdinalIgnoreCase)))
                    {
                        //Create holder
                        int tmpIndx = nodesCount++;
                        // Holders are numbered by enabled entries: with Tool1 enabled, Tool2
                        // disabled and Tool3 enabled, the holders are "Tool1" and "Tool2", the
                        // second taking Tool3's position.
                        Node toolHolder;
                        if (!isSocketsPlace)
                        {
                            // Plain holders are named "Tool" plus the one-based count.
                            toolHolder = new ToolHolderNode(toolsBlockNode.Owner) { Name = "Tool" + (tmpIndx + 1) };
                        }
                        else
                        {
                            // Sockets are named "Socket" plus the one-based count.
                            toolHolder = new SocketNode(toolsBlockNode.Owner) { Name = "Socket" + (tmpIndx + 1) };
                        }

                        // The holder is attached with a Fixed connection before its position is
                        // set.
                        toolHolder.ConnectToNode(toolsBlockNode, Node.ConnectionType.Fixed);

                        //set position
                        ReadPosition(toolHolder, machNode);

                        //Holder N
                        var machNodeN = machNode.GetChildByType("N");
                        // N is applied only when it parses as an integer; otherwise the holder
                        // keeps its default N.
                        if (machNodeN && machNodeN.DefaultValue != null && int.TryParse(machNodeN.DefaultValue, out int tmpInt))
                        {
                            if (toolHolder is SocketNode toolSocket)
                            {
                                toolSocket.N = tmpInt;
                            }
                            else if (toolHolder is ToolHolderNode toolHold)
                            {
                                toolHold.N = tmpInt;
                            }
                        }

                        //attach end effectors
                        if (isSocketsPlace)
                        {
                            // The socket XML node is looked up by prefix plus the holder's
                            // one-based count, e.g. "BackSocket2" for the second enabled entry.
                            var tcpSocketNode = xmlNode.FindFirstNodeByType(xmlNodeSocketIdTemplate + (tmpIndx + 1));
                            if (tcpSocketNode)
                            {
                                // The active marker is read once per socket and compared with each
                                // matching template node below.
                                var tmpActiveNode = tcpSocketNode.FindFirstNodeByType("ActiveNode");
                                // Every recorded template is checked, so one socket can receive
                                // several cloned end effectors.
                                foreach (var (schemeCollectionChild, templateEndEffector) in AssemblyContext.LoadSession.TemplateEndEffectors)
                                {
                                    //TCP_TemplateX
                                    var tcpXmlNode = tcpSocketNode.FindFirstNodeByType(schemeCollectionChild.Id);
                                    // A socket takes a template when it contains a node whose type
                                    // equals the template item's Id.
                                    if (tcpXmlNode)
                                    {
                                        // A fresh clone is attached per socket, leaving the
                                        // recorded template itself unconnected.
                                        var createdTcp = templateEndEffector.CreateClone();
                                        //connect node
                                        createdTcp.BaseNode.ConnectToNode(toolHolder, Node.ConnectionType.Fixed);
                                        //active
                                        if (tmpActiveNode && tmpActiveNode.DefaultValue != null &&
                                            tmpActiveNode.DefaultValue.Equals(tcpXmlNode.Id, StringComparison.OrdinalIgnoreCase))
                                        {
                                            ((EndEffector)createdTcp).IsActiveEffector = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //no tool holders read
            if (nodesCount == 0)
            {
                // A block with no enabled entries is disabled, the same outcome as a missing tools
                // entry on a fixed axis.
                toolsBlockNode.Enabled = false;
            }

            // Local function so it can reach the block node for the remapping.
            void ReadPosition(Node nd, SCType curTool)
            {
                // Returns without positioning when either argument is missing or the block's owner
                // is not this machine type.
                if (!nd || !curTool || !(toolsBlockNode.Owner is SwissType2FBMachine swissTypeMachine))
                    return;
                // Missing coordinates stay 0.
                Vector3 tmpPos = Vector3.zero;
                var xNode = curTool.GetChildByType("X");
                if (xNode)
                    tmpPos.x = xNode.GetFloatDefaultValue();
                var yNode = curTool.GetChildByType("Y");
                if (yNode)
                    tmpPos.y = yNode.GetFloatDefaultValue();
                var zNode = curTool.GetChildByType("Z");
                if (zNode)
                    tmpPos.z = zNode.GetFloatDefaultValue();
                // Undoes the save-side steps in reverse order: block remapping with revert set,
                // then right- to left-handed conversion.
                nd.Location.Position = MathUtils.ConvertPositionRH2LH(PrepareToolsPos(swissTypeMachine, toolsBlockNode, tmpPos, true));
            }
        }

        /// <summary>
        /// Maps positions between block-local scene axes and the scheme's axes; blocks not listed,
        /// including Y2 sockets, pass through unchanged.
        /// </summary>
        private static Vector3 PrepareToolsPos(SwissType2FBMachine swissTypeMachine, ToolsBlockNode toolsBlockNode, 
            Vector3 pos, bool revert = false)
        {
            // The X1 blocks use a rotation of axes that is not its own inverse, so only they
            // honour the revert flag.
            if (toolsBlockNode == swissTypeMachine.X1DriveBlockNode ||
                toolsBlockNode == swissTypeMachine.X1TurnBlockNode)
            {
                if (!revert)
                {
                    // Forward: (x, y, z) becomes (z, -x, -y), e.g. (1, 2, 3) becomes (3, -1, -2).
                    var tmpSwap = pos.x;
                    var tmpSwap2 = pos.y;
                    pos.x = pos.z;
                    pos.y = -tmpSwap;
                    pos.z = -tmpSwap2;
                }
                else
                {
                    // Reverse: (x, y, z) becomes (-y, -z, x), so (3, -1, -2) returns to (1, 2, 3).
                    var tmpSwap = pos.x;
                    pos.x = -pos.y;
                    pos.y = -pos.z;
                    pos.z = tmpSwap;
                }
            }
            else if (toolsBlockNode == swissTypeMachine.BTools1BlockNode)
            {
                // Swaps x and y with negation and flips z: (1, 2, 3) becomes (-2, -1, -3);
                // applying it twice restores the input, so revert needs no separate branch.
                var tmpSwap = pos.x;
                pos.x = -pos.y;
                pos.y = -tmpSwap;
                pos.z *= -1;
            }
            else if (toolsBlockNode == swissTypeMachine.BTools2BlockNode)
            {
                // Negating x and y is its own inverse, so load and save share it.
                pos.x *= -1;
                pos.y *= -1;
            }
            else if (toolsBlockNode == swissTypeMachine.Y2SocketsBlockNode)
            {
                //position stays unchanged
            }
            else if (toolsBlockNode == swissTypeMachine.Z2SocketsBlockNode)
            {
                // Negating x and z is likewise its own inverse.
                pos.x *= -1;
                pos.z *= -1;
            }
            // Returns the modified copy, since the vector is a value type passed by value.
            return pos;
        }

        /// <summary>
        /// Writes spindle holder type, clamp id and spindle matrix; the two values are rewritten
        /// only when they differ from the template, ignoring case.
        /// </summary>
        private static void SaveSpindleDataToXML(Node spindleParentNd, ToolWorkpieceSocket spindleSocket, 
            string spindleType, SCType parentXmlNode)
        {
            // The spindle entry is looked up by id under the axis node and materialised first.
            var xmlAxis_C1 = parentXmlNode.GetChildById(spindleType);
            SaveObjectToXML(xmlAxis_C1, null, "");
            // HolderType is rewritten only when its text differs from the enum name, ignoring
            // case.
            var tmp_ATEnabled_Param = xmlAxis_C1.GetChildByType("HolderType");
            if (!tmp_ATEnabled_Param.DefaultValue.Equals(spindleSocket.HolderType.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                SaveObjectToXML(tmp_ATEnabled_Param, spindleSocket.HolderType.ToString(), "");
            }
            tmp_ATEnabled_Param = xmlAxis_C1.GetChildByType("DefaultClampID");
            // The clamp id follows the same rule: written only when it differs case-insensitively.
            if (!tmp_ATEnabled_Param.DefaultValue.Equals(spindleSocket.DefaultClampID, StringComparison.OrdinalIgnoreCase))
            {
                SaveObjectToXML(tmp_ATEnabled_Param, spindleSocket.DefaultClampID, "");
            }
            //position
            if (!spindleParentNd.Location.Matrix.isIdentity)
            {
                // An identity matrix is not written, so an unmoved spindle keeps the template's
                // position data.
                MatrixData.AddMatrixToNode(parentXmlNode, spindleParentNd.Location.Matrix);
            }
        }

        /// <summary>
        /// Central helper for writing a template node as an object of the save collection's XML
        /// object type, optionally with a value and caption.
        /// </summary>
        private static void SaveObjectToXML(SCType xmlType, string defaultValue, string caption)
        {
            // A missing node is ignored, which lets callers pass lookup results without checking
            // them.
            if (!xmlType)
                return;
            // Every node is built with the object type of the save session's machine collection.
            xmlType.MakeObjectByType(AssemblyContext.SaveSession.MachineCollection.XMLObjectType, defaultValue, caption);
            // An empty caption clears the node's caption to null; every call in this file passes
            // an empty caption.
            if (caption == "")
            {
                xmlType.Caption = null;
            }
        }
    }
}
