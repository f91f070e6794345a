/*
 * Builds robot end effectors from the SCType machine-scheme tree on import and writes them back
 * into it on export. On import, LoadToolBlockSelector walks a selector's children and
 * AddEndEffectorToRobotMechanism attaches each effector to Joint6 of a Robot6Axes, reading holder
 * type, model and TCP from tool data that Matrix values reference in MachineDimensions. On export,
 * PrepareRobotEndEffectors clones template tags and SaveEndEffector renames the copies with a
 * "_robotIdx_n" suffix, redirects matrix references to them and writes per-robot-type TCP and
 * visual values. Reading and writing use matching parameter ids per robot type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using UnityEngine;

using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.OSD;

using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Helper.Transformations;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    /// <summary>
    /// Holds no state of its own: every member is static, so calls share only the SCType trees and
    /// model objects passed in, plus the AssemblyContext.SaveSession assembly consulted while
    /// saving.
    /// </summary>
    public class ToolBlockData
    {
        /// <summary>
        /// Returns the node in machineDimension whose id a tool block's matrix values point to, or
        /// null. For each Matrix under nodeBlock it gathers candidate value nodes, takes values
        /// mentioning "MachineDimensions", splits them on '.' and looks up any segment containing
        /// "ToolData" by id. Example: "-[MachineDimensions.ToolData_1_2.X]" splits into
        /// "-[MachineDimensions", "ToolData_1_2" and "X]", and only the middle segment is searched.
        /// Matrices are scanned in order and the first successful lookup ends the whole search.
        /// </summary>
        private static SCType ExtactToolDataFromToolBlock(SCType nodeBlock, SCType machineDimension)
        {
            List<SCType> matrixBlocks = nodeBlock.GetChildsByType("Matrix", true);
            for (int idx = 0; idx < matrixBlocks.Count; idx++)
            {
                List<SCType> transformationsList = new List<SCType>();
                List<SCType> tmpNodesList = matrixBlocks[idx].GetChildsByType("TComplexTransformation3d", false);
                // A matrix is stored in one of two layouts: wrapped in TComplexTransformation3d
                // nodes with Translation and Rotation groups, or as a flat list of transform
                // nodes; the value nodes to inspect sit at different depths in each.
                bool transformComplex = tmpNodesList.Count > 0;

                if (transformComplex)
                {
                    foreach (SCType transfTag in tmpNodesList)
                    {
                        SCType tmpTransforms = transfTag.GetChildByType("Translation");
                        if (tmpTransforms)
                        {
                            // Only the children of the Translation and Rotation groups carry the
                            // reference strings, so those children are collected rather than the
                            // group nodes themselves.
                            transformationsList.AddRange(tmpTransforms.Childs);
                        }
                        tmpTransforms = transfTag.GetChildByType("Rotation");
                        if (tmpTransforms)
                        {
                            transformationsList.AddRange(tmpTransforms.Childs);
                        }
                    }
                }
                else
                {
                    // In the flat layout the matrix's own children are the transform values.
                    transformationsList.AddRange(matrixBlocks[idx].Childs);
                }

                foreach (SCType transfTriplDepBlock in transformationsList)
                {
                    // The null check comes first because Contains would throw on a node without a
                    // value; values that do not mention MachineDimensions are skipped.
                    if (transfTriplDepBlock.DefaultValue != null &&
                        transfTriplDepBlock.DefaultValue.Contains("MachineDimensions"))
                    {
                        string[] m_tmpChildIdOrTypesArr = transfTriplDepBlock.DefaultValue.Split('.');

                        foreach (var m_tmpChildIdOrType in m_tmpChildIdOrTypesArr)
                        {
                            // A segment containing "ToolData" that is not found by id does not end
                            // the search; the loop moves on to the next segment, value and matrix.
                            if (m_tmpChildIdOrType.Contains("ToolData"))
                            {
                                SCType rezult = machineDimension.FindFirstNodeById(m_tmpChildIdOrType);
                                if (rezult)
                                {
                                    return rezult;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads one float per id from toolData, in the order the ids are given. With a null
        /// toolData or no ids it returns false and an empty array. Otherwise the array has one slot
        /// per id and the result is the AND of every single read, so one missing or unparsable id
        /// yields false while the others are still filled. Example: ids "X","Y","Z" with Z absent
        /// gives {x, y, 0} and false; callers in this file use the array only when true comes back.
        /// </summary>
        public static bool TryGetFloatValuesFromToolData(SCType toolData, out float[] values, params string[] idsArr)
        {
            bool result = true;
            // The out parameter has to be assigned before the early return, so an empty array is
            // set first.
            values = new float[0];

            if (!toolData || idsArr == null || idsArr.Length == 0)
            {
                return false;
            }

            values = new float[idsArr.Length];
            for (int i = 0; i < idsArr.Length; i++)
            {
                float val;
                // &= does not short-circuit, so every id is still read and stored after an earlier
                // one failed.
                result &= TryGetFloatValueFromToolData(toolData, idsArr[i], out val);
                values[i] = val;
            }

            return result;
        }

        /// <summary>
        /// Looks a parameter up by id first and, if no child has that id, by type, then parses its
        /// value with MathUtils.ParseStrToFloat. value stays 0 and false is returned when toolData
        /// is null, no child matches, the value is null or parsing fails.
        /// </summary>
        private static bool TryGetFloatValueFromToolData(SCType toolData, string valueId, out float value)
        {
            bool result = false;
            value = 0;
            if (toolData)
            {
                SCType toolParam = toolData.GetChildById(valueId);
                if (!toolParam)
                {
                    toolParam = toolData.GetChildByType(valueId);
                }

                if (toolParam && toolParam.DefaultValue != null && MathUtils.ParseStrToFloat(toolParam.DefaultValue, out float valX))
                {
                    value = valX;
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// For a CustomHolderConnectorApplication, adds a SupportedToolTypes child listing each of
        /// the holder's ToolTypes as "True", then adds as "False" any of MillTool, LatheCutter and
        /// Cutter6D not yet listed. Example: ToolTypes {MillTool} gives MillTool=True,
        /// LatheCutter=False, Cutter6D=False. For other holders only the optional clearing of the
        /// tool's children happens. The same tool node is returned so calls can be chained.
        /// </summary>
        public static SCType SetSupportedToolTypes(SCType tool, HolderConnectorApplication holderNode, bool clearChilds = true)
        {
            if (clearChilds)
            {
                // With the default clearChilds the tool's existing children are wiped first, so an
                // older SupportedToolTypes list does not sit next to the new one.
                tool.Childs.Clear();
            }
            if (holderNode is CustomHolderConnectorApplication customHolder)
            {
                var previ = tool.AddChildObject("SupportedToolTypes");
                if (previ)
                {
                    foreach (var item in customHolder.ToolTypes)
                    {
                        previ.AddChildObject(item.ToString(), "True");
                    }

                    // These three types always end up in the list, either as "True" from the
                    // holder or as "False" below.
                    List<string> toolTypes = new List<string>() { "MillTool", "LatheCutter", "Cutter6D" };
                    foreach (string type in toolTypes)
                    {
                        // The lookup by type skips types already added as "True" above, so no type
                        // is listed twice with opposite values.
                        var xmlToolType = previ.GetChildByType(type);
                        if (!xmlToolType)
                        {
                            previ.AddChildObject(type.ToString(), "False");
                        }
                    }
                }
            }
            return tool;
        }

        /// <summary>
        /// Sets the tool node's type from the effector's holder type, then either puts it under a
        /// workpiece block or writes its supported tool types, depending on whether the holder is
        /// the workpiece connector. A null tool node is returned untouched.
        /// </summary>
        private static SCType SetToolProperties(SCType tool, EndEffector endEffector, Vector3 additionalToolTransform)
        {
            if (!tool)
            {
                return tool;
            }

            // The type is set before the branch, so a tool moved under a WorkpieceBlock keeps the
            // holder's main id as its type.
            tool.Type = endEffector.HolderType.GetMainId();
            if (endEffector.HolderType.IsEqualsId(HolderConnectorApplicationSet.WorkpieceConnector.Id))
            {
                ConvertToolToWorkpiece(tool, additionalToolTransform);
            }
            else
            {
                // SetSupportedToolTypes clears the tool's children here, since the default
                // clearChilds is used.
                SetSupportedToolTypes(tool, endEffector.HolderType);
            }

            return tool;
        }

        /// <summary>
        /// Adds a Channel child with the robot's channel number, but only when the saved assembly
        /// has more than one robot and the channel is above zero; with a single robot or channel 0
        /// the tool node is left as it was.
        /// </summary>
        private static SCType SetToolChannel(SCType tool, Robot robotMech)
        {
            if (!tool)
            {
                return tool;
            }

            if (AssemblyContext.SaveSession.SerializableAssembly.ContainsMoreThenOneRobots()
                && robotMech.GetChannel() > 0)
            {
                tool.AddChildObject("Channel", robotMech.GetChannel().ToString(), true);
            }

            return tool;
        }

        /// <summary>
        /// Creates a WorkpieceBlock TMachineNode under the tool's parent, gives it a matrix built
        /// from additionalToolTransform converted from left- to right-handed angles with zero
        /// translation, and sets the tool as its child. Because of this extra level,
        /// SaveEndEffector reaches the tool block of a workpiece through tool2TMP.Parent.Parent
        /// instead of tool2TMP.Parent.
        /// </summary>
        private static SCType ConvertToolToWorkpiece(SCType tool, Vector3 additionalToolTransform)
        {
            if (!tool)
            {
                return tool;
            }

            // The block is added to the tool's current parent, so tool.Parent must be set when
            // this runs.
            var workpieceBlock = tool.Parent.AddChildType("WorkpieceBlock", "Workpiece block", "TMachineNode", false);
            MatrixData.AddMatrixToNode(workpieceBlock, MathUtils.ConvertAnglesLeftCS2RightCS(additionalToolTransform), Vector3.zero);
            workpieceBlock.SetChild(tool);

            return tool;
        }

        /// <summary>
        /// Creates the end effectors described by a tool block selector on the given mechanism.
        /// Selectors flagged IsTemplatedTBS "True", which PrepareRobotEndEffectors writes when the
        /// robot had no active effector, are skipped. SimpleTool children are ignored; each
        /// MultiToolBlock entry and each connector TMachineNode is loaded with its first
        /// TMachineNode child as the node block; a plain TMachineNode serves as both node block and
        /// placement node. The first effector loaded from a MultiToolBlock becomes active;
        /// otherwise a single loaded effector becomes active.
        /// </summary>
        public static async Task LoadToolBlockSelector(Mechanism mechanism, SCType toolBlockSelector, SCType currentXmlNode, SCType machineDimension, string xmlSchemeFolder)
        {
            SCTypeAttributeValue templatedValue = toolBlockSelector.GetAttributeValue(SCTypeAttribute.IsTemplatedTBS);
            if (templatedValue != null && templatedValue.Equals("True"))
            {
                return;
            }
            List<EndEffector> loadedEndEffectors = new List<EndEffector>();
            // Only the MultiToolBlock branch sets this flag, so only there is the first loaded
            // entry made active inside the loop.
            bool findedActiveToolHolder = false;

            if (mechanism is Robot rob)
            {
                // The robot's additional tool transform is read before any effector is created, so
                // it is already set when the tools load.
                MachineSchemeDataConverter.SetAdditionalToolTransform(rob, currentXmlNode);
            }

            foreach (var curNode in toolBlockSelector.Childs)
            {
                if (curNode.IsEqualId("SimpleTool"))
                {
                    continue;
                }
                else if (curNode.IsEqualId("MultiToolBlock"))
                {
                    foreach (var multiToolEffector in curNode.Childs)
                    {
                        // multiToolEffector is passed as the placement node and its first
                        // TMachineNode child as the block holding model and tool data; a failed
                        // load returns null and is left out.
                        var resultEndEffector = await AddEndEffectorToRobotMechanism(xmlSchemeFolder, multiToolEffector.GetChildByType("TMachineNode"), multiToolEffector, machineDimension, mechanism);
                        if (resultEndEffector)
                        {
                            loadedEndEffectors.Add(resultEndEffector);
                            if (!findedActiveToolHolder)
                            {
                                resultEndEffector.IsActiveEffector = true;
                                findedActiveToolHolder = true;
                            }
                        }
                    }
                }
                else if (curNode.IsEqualType("TMachineNode") && curNode.HaveAttribute(SCTypeAttribute.IsConnector))
                {
                    var resultEndEffector = await AddEndEffectorToRobotMechanism(xmlSchemeFolder, curNode.GetChildByType("TMachineNode"), curNode, machineDimension, mechanism);
                    if (resultEndEffector)
                    {
                        loadedEndEffectors.Add(resultEndEffector);
                    }
                }
                else if (curNode.IsEqualType("TMachineNode"))
                {
                    var resultEndEffector = await AddEndEffectorToRobotMechanism(xmlSchemeFolder, curNode, curNode, machineDimension, mechanism);
                    if (resultEndEffector)
                    {
                        loadedEndEffectors.Add(resultEndEffector);
                    }
                }
            }

            // Example: a selector with two connector nodes and no MultiToolBlock loads two
            // effectors and marks neither active, because the count is not 1.
            if (!findedActiveToolHolder && loadedEndEffectors.Count == 1)
            {
                loadedEndEffectors[0].IsActiveEffector = true;
            }
        }

        /// <summary>
        /// Sets endEffector.HolderType from the children of endEffectorXmlNode and returns the
        /// child that decided it, or null. Priority is: the first non-custom connector in
        /// AwailableToolConnectors whose id appears as a child type; then a TToolHolderNode child,
        /// giving a custom connector; then a workpiece connector node found by type anywhere below.
        /// When nothing matches, or either argument is null, HolderType is left unchanged.
        /// </summary>
        public static SCType LoadEndEffectorHolderTypeFromXMLNode(SCType endEffectorXmlNode, EndEffector endEffector)
        {
            // Turns a SupportedToolTypes node into MachiningApplication values. A child counts
            // unless its value is "False" in any letter case, and it contributes the enum member
            // whose name equals its type ignoring case. Example: children typed "MillTool" valued
            // "True" and "LatheCutter" valued "false" yield only a member named MillTool, if the
            // enum has one; types matching no member add nothing. A null node gives an empty
            // array.
            HolderConnectorApplicationSet.MachiningApplication[] ConvertSupportedToolTypes(SCType supportedToolTypes)
            {
                if (!supportedToolTypes)
                {
                    return new HolderConnectorApplicationSet.MachiningApplication[0];
                }
                List<HolderConnectorApplicationSet.MachiningApplication> resultSupportedTools = new List<HolderConnectorApplicationSet.MachiningApplication>();

                foreach (var toolType in supportedToolTypes.Childs)
                {
                    if (toolType.DefaultValue == null || !toolType.DefaultValue.Equals("False", StringComparison.CurrentCultureIgnoreCase))
                    {
                        foreach (var val in Enum.GetValues(typeof(HolderConnectorApplicationSet.MachiningApplication)))
                        {
                            if (val.ToString().Equals(toolType.Type, StringComparison.CurrentCultureIgnoreCase))
                            {
                                resultSupportedTools.Add((HolderConnectorApplicationSet.MachiningApplication)val);
                            }
                        }
                    }
                }
                return resultSupportedTools.ToArray();
            }

            SCType result = null;
            if (!endEffectorXmlNode || !endEffector)
            {
                return result;
            }
            foreach (HolderConnectorApplication item in HolderConnectorApplicationSet.AwailableToolConnectors)
            {
                // Custom connectors are skipped here because they are identified by the
                // TToolHolderNode fallback below.
                if (!(item is CustomHolderConnectorApplication))
                {
                    SCType childByType = endEffectorXmlNode.GetChildByType(item.Id);
                    if (childByType)
                    {
                        result = childByType;
                        SCType supportedTools = childByType.GetChildByType("SupportedToolTypes");
                        // A Gripper entry in SupportedToolTypes overrides the matched connector:
                        // the holder becomes a clone of the gripper connector, while the returned
                        // node is still the matched child.
                        if (supportedTools.GetChildByType("Gripper"))
                        {
                            endEffector.HolderType = HolderConnectorApplicationSet.GripperToolConnector.Clone();
                            endEffector.HolderType.SetMachiningApplications(ConvertSupportedToolTypes(supportedTools), true);
                            break;
                        }
                        else
                        {
                            // The first matching connector wins; break stops the search so later
                            // entries of AwailableToolConnectors are not checked.
                            endEffector.HolderType = item.Clone();
                            endEffector.HolderType.SetMachiningApplications(ConvertSupportedToolTypes(supportedTools), true);
                            break;
                        }
                    }
                }
            }
            if (!result)
            {
                // Reached only when no standard connector child matched.
                result = endEffectorXmlNode.GetChildByType("TToolHolderNode");
                if (result)
                {
                    endEffector.HolderType = HolderConnectorApplicationSet.CustomToolConnector.Clone();
                    endEffector.HolderType.SetMachiningApplications(ConvertSupportedToolTypes(result.GetChildByType("SupportedToolTypes")), true);
                }
            }
            if (!result)
            {
                // The workpiece node is searched at any depth, unlike the direct-child lookups
                // above.
                result = endEffectorXmlNode.FindFirstNodeByType(HolderConnectorApplicationSet.WorkpieceConnector.Id);
                if (result)
                {
                    // Unlike the other cases, the workpiece connector is assigned without Clone
                    // and without setting machining applications.
                    endEffector.HolderType = HolderConnectorApplicationSet.WorkpieceConnector;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the spot axes of a composite effector from a SpotAxesNode. Child 0 is skipped,
        /// child 1 configures the effector's own SpotAxis and every later child becomes a clone of
        /// it, with its child index passed as nodeIdx. Example: children [Matrix, A1, A2, A3] make
        /// A1 the main axis (nodeIdx 1) and A2, A3 clones (nodeIdx 2 and 3). SaveEndEffector writes
        /// a Matrix child first and the axes after it, the layout this skip expects.
        /// </summary>
        public static void LoadCompositeEndEffectorNodes(CompositeEndEffector compositeEndEffector, SCType spotAxesNode, string xmlSchemeFolder, SCType machineDimension)
        {
            // The nearest Schema ancestor is needed because the state parameters and machine
            // dimensions are looked up under its parent.
            var globalXMLSchemaType = spotAxesNode.FindFirstNodeByTypeInParent("Schema");

            for (int i = 1; i < spotAxesNode.Childs.Count; i++)
            {
                LoadCompositeEndEffectorSpotAxisData(globalXMLSchemaType, compositeEndEffector, spotAxesNode.Childs[i], xmlSchemeFolder, i == 1, i);
            }
        }

        /// <summary>
        /// Sets up one spot-axis node from its XML. MachineStateParameters and MachineDimensions
        /// are found under schema's parent, by type and then by id. For the main axis it configures
        /// compositeEndEffector.SpotAxis: its connection to BaseNode, state parameters and clamp
        /// id. For any other axis it creates a node registered as a clone of SpotAxis, copying axis
        /// parameters and movable-connection settings. Both paths then set the model, location,
        /// direction and visual properties.
        /// </summary>
        public static void LoadCompositeEndEffectorSpotAxisData(SCType schema, CompositeEndEffector compositeEndEffector, SCType spotAxis, string xmlSchemeFolder, bool isMain, int nodeIdx)
        {
            var machineStateParameters = schema.Parent.GetChildByType("MachineStateParameters");
            if (!machineStateParameters)
            {
                machineStateParameters = schema.Parent.GetChildById("MachineStateParameters");
            }

            var machineDimensions = schema.Parent.GetChildByType("MachineDimensions");
            if (!machineDimensions)
            {
                machineDimensions = schema.Parent.GetChildById("MachineDimensions");
            }

            Node node;
            MovableConnection movableConnection;

            if (isMain)
            {
                node = compositeEndEffector.SpotAxis;
                SCType axisTypeXML = spotAxis.GetChildByType("AxisType");
                if (axisTypeXML && axisTypeXML.DefaultValue != null)
                {
                    // The connection is Rotary only when AxisType reads "Rotary" ignoring case;
                    // any other value connects it as Linear, and a missing AxisType leaves the
                    // connection as it was.
                    node.ConnectToNode(compositeEndEffector.BaseNode, axisTypeXML.DefaultValue.Equals("Rotary", StringComparison.CurrentCultureIgnoreCase) ? Node.ConnectionType.Rotary : Node.ConnectionType.Linear);
                }
                string axisParameterName = spotAxis.GetChildDefaultValue("ParameterName");
                if (axisParameterName.Length > 0)
                {
                    // The state parameter is matched by type first and by id second, the same
                    // two-step lookup used for MachineStateParameters itself.
                    var axisStateParameters = machineStateParameters.GetChildByType(axisParameterName);
                    if (!axisStateParameters)
                    {
                        axisStateParameters = machineStateParameters.GetChildById(axisParameterName);
                    }
                    MachineSchemeDataConverter.ReadAxisStateParameters(schema, axisStateParameters, compositeEndEffector, nodeIdx, false);

                    // The clamp id sits as an attribute on the Group child of the state
                    // parameters; -1 means none is set and leaves the existing ClampId.
                    int clampId = (int)axisStateParameters.GetChildByType("Group").GetAttributeValue(SCTypeAttribute.DefaultClampID);
                    if (clampId != -1)
                    {
                        node.AxisParameters.ClampId = clampId;
                    }
                }
            }
            else
            {
                // The clone's name is the SpotAxis name plus the number of clones so far, taken
                // before this clone is registered. Example: SpotAxis "Spot" with no clones yields
                // "Spot0", the next one "Spot1".
                node = compositeEndEffector.AddNode(compositeEndEffector.SpotAxis.Name + compositeEndEffector.SpotAxis.ClonedNodes.Count, compositeEndEffector.BaseNode, compositeEndEffector.SpotAxis.GetIncomingConnectionType());
                node.AxisParameters = new AxisParameters(compositeEndEffector.SpotAxis.AxisParameters);

                // The node is taken out of Nodes and tracked through ManuallyAddClonedNode
                // instead, so it appears in SpotAxis.ClonedNodes, which SaveEndEffector iterates
                // when writing clones.
                compositeEndEffector.Nodes.Remove(node);
                compositeEndEffector.ManuallyAddClonedNode(compositeEndEffector.SpotAxis, node);
                // The clone's incoming connection takes its settings from the SpotAxis's one; this
                // is skipped when either connection is missing.
                var prevMC1 = compositeEndEffector.SpotAxis.GetIncomingMovableConnection();
                var prevMC2 = node.GetIncomingMovableConnection();
                if (prevMC2 && prevMC1)
                {
                    prevMC2.InitFromDonor(prevMC1);
                }
            }
            // Read after both branches so it is the node's own incoming connection, whether the
            // node is the main axis or a clone.
            movableConnection = node.GetIncomingMovableConnection();
            //Добавляем модель

            SCType modelTag = spotAxis.FindFirstNodeByType("ImageFile");
            if (modelTag)
            {
                // The task is discarded rather than awaited, so the location, direction and visual
                // properties below are set without waiting for the model to load.
                _ = MachineSchemeDataConverter.InitVisualModel(node, machineDimensions, xmlSchemeFolder, modelTag.DefaultValue);
            }

            // Position and rotation are resolved through machineDimensions, so
            // "[MachineDimensions...]" references in the axis matrix are looked up there.
            node.Location.Position = spotAxis.GetMatrix_Pos_FromAxisNode(machineDimensions);
            node.Location.Rotation = spotAxis.GetMatrix_Rot_FromAxisNode(machineDimensions);

            if (MachineAxisData.TryGetDirection(spotAxis, out Vector3 dir))
            {
                // The direction stored in the file is right-handed and is converted to the
                // left-handed frame the model uses.
                movableConnection.Direction = MathUtils.ConvertAnglesRightCS2LeftCS(dir);
            }
            if (MachineNodeData.GetVisualProperties(spotAxis, out Color color, out float transparence, out bool isVis))
            {
                node.VisualModel.SkinColor = color;
                node.VisualModel.Transparence = transparence;
                node.VisualModel.Visibility = isVis;
            }
        }

        /// <summary>
        /// Creates one end effector on a Robot6Axes and returns it, or null when the mechanism is
        /// not a Robot6Axes or any step throws. It picks CompositeEndEffector when the block has a
        /// SpotAxesNode, reads GUID and holder type from the node holding ImageFile, connects to
        /// Joint6, loads model and visual properties, and, given machineDimension, reads tool
        /// length and TCP position and rotation from the referenced tool data. nodeBlock supplies
        /// model and tool data; endEffectorXMLNode supplies placement, MMVisibility and the id in
        /// the error message.
        /// </summary>
        private static async Task<EndEffector> AddEndEffectorToRobotMechanism(string xmlSchemeFolder, SCType nodeBlock, SCType endEffectorXMLNode, SCType machineDimension, Mechanism mechanism)
        {
            EndEffector endEffector = null;
            if (!(mechanism is Robot6Axes robot6Axes))
            {
                return endEffector;
            }

            // Robot convention angles set to a tool object in Left CS
            void RobotConventionAnglesRead(Location location, float a1, float a2, float a3)
            {
                // The local function captures endEffector, so it is only usable once endEffector
                // has been created below; it keeps the raw angles in CalibrationData and sets the
                // left-handed rotation from them.
                endEffector.CalibrationData.SetRotation(robot6Axes.RobotType, new float[] { a1, a2, a3 });
                location.Rotation = MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(new Vector3(a1, a2, a3)));
            }

            try
            {
                var modelTag = nodeBlock.FindFirstNodeByType("ImageFile");
                // The node that owns ImageFile also carries MechanismGuid, the holder-type
                // children and the visual properties, so it is reused for all three.
                var typesTag = modelTag ? modelTag.Parent : null;
                var spotAxesTag = nodeBlock.FindFirstNodeById("SpotAxesNode");

                // The same instance is later passed to LoadCompositeEndEffectorNodes, so the type
                // chosen here must match the spotAxesTag check below.
                endEffector = spotAxesTag ? (EndEffector)new CompositeEndEffector() : new EndEffector();

                endEffector.Caption = nodeBlock.Caption;

                if (spotAxesTag)
                {
                    LoadCompositeEndEffectorNodes((CompositeEndEffector)endEffector, spotAxesTag, xmlSchemeFolder, machineDimension);
                }

                if (nodeBlock.HaveAttribute(SCTypeAttribute.IsFixedLocation))
                {
                    // Only the exact value "True" fixes the TCP location; other values leave
                    // IsFixedLocation at its default.
                    if (nodeBlock.GetAttributeValue(SCTypeAttribute.IsFixedLocation).Equals("True"))
                    {
                        endEffector.TCPConnectionPlace.IsFixedLocation = true;
                    }
                }

                if (typesTag)
                {
                    // An empty or missing MechanismGuid keeps the effector's own GUID.
                    var guidXml = typesTag.GetChildById("MechanismGuid");
                    if (guidXml && guidXml.DefaultValue != null && guidXml.DefaultValue.Length > 0)
                    {
                        endEffector.GUID = guidXml.DefaultValue;
                    }

                    // The returned node is not needed here; the call is made for its effect on
                    // endEffector.HolderType.
                    LoadEndEffectorHolderTypeFromXMLNode(typesTag, endEffector);
                }

                // The effector is attached to the first free connection place on Joint6, and a new
                // unnamed place is added when none is free; creating the FixedConnection is what
                // links the two places.
                var reciveBaseHolder = robot6Axes.Joint6.GetEmptyConnectionPlaces();
                new FixedConnection(reciveBaseHolder.Count > 0 ? reciveBaseHolder[0] : robot6Axes.Joint6.AddNewEmptyConnectionPlace(""), endEffector.IncomingBaseConnectionPlace);

                // The base node is kept at identity; the placement from the XML goes into the
                // visual model's matrix below instead.
                endEffector.BaseNode.Location.ResetToIdentity();

                // Awaited here so the visual model exists before its Location.Matrix and
                // properties are set below.
                await MachineSchemeDataConverter.InitVisualModel(endEffector.BaseNode, machineDimension, xmlSchemeFolder, modelTag.DefaultValue);

                // This overload is called without machineDimension, unlike the spot-axis reads, so
                // the placement comes from the node's own matrix values.
                Vector3 visMatrixPosRight = endEffectorXMLNode.GetMatrix_Pos_FromAxisNode();
                Quaternion visMatrixRotRight = endEffectorXMLNode.GetMatrix_Rot_FromAxisNode();
                Matrix4x4 visMatrix4x4 = Matrix4x4.TRS(visMatrixPosRight, visMatrixRotRight, Vector3.one);
                // Example: a node matrix translating by (0, 0, 50) with no rotation gives TRS with
                // that translation, identity rotation and unit scale.
                endEffector.BaseNode.VisualModel.Location.Matrix = visMatrix4x4;

                if (MachineNodeData.GetVisualProperties(typesTag, out Color color, out float transparence, out bool isVis))
                {
                    endEffector.BaseNode.VisualModel.SkinColor = color;
                    endEffector.BaseNode.VisualModel.Transparence = transparence;
                    endEffector.BaseNode.VisualModel.Visibility = isVis;
                }

                // When the block lists CAD files they are recorded and flagged for copying into
                // the scheme folder; otherwise the flag is cleared.
                var filesList = nodeBlock.GetCADFileNames(xmlSchemeFolder);
                if (filesList.Count > 0)
                {
                    endEffector.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = true;
                    endEffector.ImportedFilesDataObject.CADFiles.AddRange(filesList);
                }
                else
                {
                    endEffector.ImportedFilesDataObject.NeedCopyCADFilesToSchemeDir = false;
                }

                var effectorVisibilityXML = endEffectorXMLNode.GetChildById("MMVisibility");
                if (effectorVisibilityXML && effectorVisibilityXML.DefaultValue != null && effectorVisibilityXML.DefaultValue.Length > 0)
                {
                    // Any non-empty value other than "true" in any letter case hides the effector;
                    // a missing or empty value keeps the default.
                    endEffector.IsVisible = effectorVisibilityXML.DefaultValue.ToLower().Equals("true");
                }

                // Without machineDimension no tool data is read, so ToolLength and the TCP
                // location keep their defaults.
                if (machineDimension)
                {
                    // toolData may be null; each TryGet helper then returns false and nothing is
                    // applied.
                    SCType toolData = ExtactToolDataFromToolBlock(nodeBlock, machineDimension);
                    if (TryGetFloatValueFromToolData(toolData, "ToolLength", out float toolLength))
                    {
                        endEffector.ToolLength = toolLength;
                    }

                    // CalibrationData keeps the right-handed values as read, while the TCP
                    // location gets them converted to left-handed.
                    if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "X", "Y", "Z"))
                    {
                        //Хранение в RightCS, последующая конвертация в left происходит в getINS
                        endEffector.CalibrationData.Position = new Vector3(outValueArr[0], outValueArr[1], outValueArr[2]);

                        endEffector.TCPConnectionPlace.Location.Position = MathUtils.ConvertPositionRH2LH(new Vector3(outValueArr[0], outValueArr[1], outValueArr[2]));
                    }


                    // Which ids are read, and how many values come back, depends on the robot
                    // type; see TryGetRotationValuesFromToolData.
                    if (TryGetRotationValuesFromToolData(toolData, out outValueArr, robot6Axes.RobotType))
                    {
                        // Four values are a quaternion stored as q1..q4 with q1 the scalar part,
                        // so Quaternion receives (q2, q3, q4, q1). Example: q1=1, q2=q3=q4=0 is
                        // the identity rotation. CalibrationData stores the same x, y, z, w order,
                        // which SaveEndEffector reads back for the Abb output.
                        if (outValueArr.Length > 3)
                        {
                            Quaternion quaternion = new Quaternion(outValueArr[1], outValueArr[2], outValueArr[3], outValueArr[0]);
                            Matrix4x4 qauMat = Matrix4x4.Rotate(quaternion);
                            // Multiplying by the left-to-right conversion of the identity and
                            // converting the product back to left-handed moves the right-handed
                            // rotation into the model's frame.
                            qauMat = MathUtils.Convert_Matrix_RightToLeft(qauMat * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));

                            endEffector.CalibrationData.SetRotation(robot6Axes.RobotType, new float[] { outValueArr[1], outValueArr[2], outValueArr[3], outValueArr[0] });
                            endEffector.TCPConnectionPlace.Location.Rotation = qauMat.rotation;
                        }
                        else if (outValueArr.Length > 2)
                        {
                            // For RobotType.Universal the three values are axis-angle radians;
                            // they are negated before the matrix is built, while CalibrationData
                            // keeps them as read.
                            if (robot6Axes.RobotType == RobotType.Universal)
                            {
                                endEffector.CalibrationData.SetRotation(robot6Axes.RobotType, new float[] { outValueArr[0], outValueArr[1], outValueArr[2] });

                                Matrix4x4 qauMat = MathUtils.AxisRadsToMatrix4x4(-outValueArr[0], -outValueArr[1], -outValueArr[2]);
                                qauMat = MathUtils.Convert_Matrix_RightToLeft(qauMat * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));

                                endEffector.TCPConnectionPlace.Location.Rotation = qauMat.rotation;
                            }
                            else
                            {
                                // Every other three-value type is treated as Euler angles through
                                // the local helper above.
                                RobotConventionAnglesRead(endEffector.TCPConnectionPlace.Location, outValueArr[0], outValueArr[1], outValueArr[2]);
                            }
                        }
                    }

                    // An identity placement would leave the TCP unchanged, so the multiplication
                    // is done only when the node carried a real placement; the visual matrix is
                    // applied on the left of the TCP matrix.
                    if (visMatrix4x4 != Matrix4x4.identity)
                    {
                        //При загрузке из станции, должен применяться визуальный трансформ взятый из декстфайла (нужно для робота 4400)
                        endEffector.TCPConnectionPlace.Location.Matrix = visMatrix4x4 * endEffector.TCPConnectionPlace.Location.Matrix;
                    }
                }
            }
            catch (Exception e)
            {
                // Returning null makes LoadToolBlockSelector leave this effector out; the effector
                // built so far is dropped.
                endEffector = null;

                // The message joins the localized phrase for a failed tool-block load, formatted
                // with the node id, and the exception text.
                await MachineSchemeDataConverter.ErrorOnImportScheme(await PhraseResolver.ResolvePhrase(Localization.StringsKeys.ImportSchemeErrors.ISErrorLoadToolBlock, endEffectorXMLNode.Id) + ". " + e.Message);
            }

            return endEffector;
        }

        /// <summary>
        /// Reads the rotation part of tool data using the ids of the given robot type. Abb uses
        /// q1..q4, Fanuc W, P, R, Kawasaki O, A, T, Comau and Ever Rz1, Ry, Rz2; the other listed
        /// types use Rx, Ry, Rz or A, B, C. An unlisted type, or any id that cannot be read,
        /// returns false with an empty array. These ids match those the SetTCPMatrix_ setters write
        /// for the same type, so exported tool data reads back here.
        /// </summary>
        public static bool TryGetRotationValuesFromToolData(SCType toolData, out float[] values, RobotType robotType)
        {
            values = new float[0];
            if (robotType == RobotType.Abb)
            {
                if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "q1", "q2", "q3", "q4"))
                {
                    values = outValueArr;
                    return true;
                }
            }
            else if (robotType == RobotType.Fanuc)
            {
                if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "W", "P", "R"))
                {
                    values = outValueArr;
                    return true;
                }
            }
            else if (robotType == RobotType.Kawasaki)
            {
                if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "O", "A", "T"))
                {
                    values = outValueArr;
                    return true;
                }
            }
            else if (robotType == RobotType.Denso || robotType == RobotType.Epson || robotType == RobotType.Hyundai || robotType == RobotType.Manutec ||
                    robotType == RobotType.Mitsubishi || robotType == RobotType.Motoman || robotType == RobotType.Panasonic || robotType == RobotType.Staubli ||
                    robotType == RobotType.Toshiba || robotType == RobotType.Turin || robotType == RobotType.Universal)
            {
                if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "Rx", "Ry", "Rz"))
                {
                    values = outValueArr;
                    return true;
                }
            }
            else if (robotType == RobotType.Comau || robotType == RobotType.Ever)
            {
                if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "Rz1", "Ry", "Rz2"))
                {
                    values = outValueArr;
                    return true;
                }
            }
            else if (robotType == RobotType.Aubo || robotType == RobotType.Cloos || robotType == RobotType.CRP || robotType == RobotType.Estun ||
                    robotType == RobotType.Kuka || robotType == RobotType.Nachi || robotType == RobotType.Newker || robotType == RobotType.OTC_Daihen ||
                    robotType == RobotType.SunLiFia || robotType == RobotType.Hiwin)
            {
                if (TryGetFloatValuesFromToolData(toolData, out float[] outValueArr, "A", "B", "C"))
                {
                    values = outValueArr;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes a robot's end effectors into the machine collection from template nodes and
        /// returns each written block paired with its effector. The template's ToolBlockSelector is
        /// attached under parentNode and its second TMachineNode child serves as tool-block
        /// template. With no effectors a placeholder tool block and ToolData copy are created;
        /// otherwise the active effector is saved first with index 0, the rest with increasing
        /// indexes, grouped under a new MultiToolBlock when more than one was written. Pairs with a
        /// null block or effector are dropped.
        /// </summary>
        public static List<(SCType nodeBlock, Mechanism mech)> PrepareRobotEndEffectors(
            Robot robotMech, int robotIdx,
            Dictionary<Node, string> imagesPaths,
            SCType template, SCType machineCollection, SCType parentNode)
        {
            List<(SCType nodeBlock, Mechanism mech)> resultList = new List<(SCType nodeBlock, Mechanism mech)>();

            // Without a template or a machine collection nothing is written and an empty list is
            // returned.
            if (!template || !machineCollection)
            {
                return resultList;
            }

            // May be null when the robot has no active effector; this drives the templated flag
            // and the index sequence below.
            EndEffector activeEffector = robotMech.GetActiveEndEffector();

            SCType toolBlockSelectorRepl = template.FindFirstNodeById("ToolBlockSelector");
            if (toolBlockSelectorRepl)
            {
                // The selector's object type is switched to the parent's before it is attached, so
                // it matches the node it is placed in.
                toolBlockSelectorRepl.ReplaceXMLObjectTypeFromTo(toolBlockSelectorRepl.XMLObjectType, parentNode.XMLObjectType, false);
                parentNode.SetChild(toolBlockSelectorRepl);
                List<EndEffector> endEffectorList = robotMech.GetChildMechanismsByType<EndEffector>(true, false);

                // Index 1 takes the second TMachineNode child, so the template's selector must
                // hold at least two.
                SCType multiToolTBS = toolBlockSelectorRepl.GetChildsByType("TMachineNode", false)[1];
                multiToolTBS.ReplaceXMLObjectTypeFromTo(multiToolTBS.XMLObjectType, template.XMLObjectType, false);

                // A robot with no active effector gets the selector marked templated, which makes
                // LoadToolBlockSelector skip it on the next import.
                toolBlockSelectorRepl.SetAttributeValue(SCTypeAttribute.IsTemplatedTBS, activeEffector ? "False" : "True");

                SCType toolData = multiToolTBS.FindFirstNodeByType("ImageFile");
                // For every robot type except RobotType.Universal, the template's ImageFile value
                // is replaced with a fixed literal before any copy is made, so the clones start
                // from that value.
                if (toolData && robotMech.RobotType != RobotType.Universal)
                {
                    toolData.DefaultValue = "zmienna";
                }

                // With no effectors a single placeholder tool is written with index 1 in its
                // suffix, and nothing is added to the result list.
                if (endEffectorList.Count == 0)
                {
                    // MachineDimensions is searched by id among the parents first, then by type
                    // below the collection; it is needed for the ToolData copy below.
                    SCType defMdTag = machineCollection.FindFirstNodeByIdInParent("MachineDimensions");
                    if (!defMdTag)
                    {
                        defMdTag = machineCollection.FindFirstNodeByType("MachineDimensions");
                    }

                    SCType tmpToolTag = multiToolTBS.Parent.AddCloneSCTypeObject(multiToolTBS, null);
                    tmpToolTag.ReplaceXMLObjectTypeFromTo(tmpToolTag.XMLObjectType, defMdTag.XMLObjectType, false);
                    SCType positionTag = defMdTag.GetChildById("ToolData");
                    // The copy of ToolData gets the placeholder suffix, while the original stays
                    // in place for later saves to clone from.
                    SCType positionTagTMP2 = defMdTag.AddCloneSCTypeObject(positionTag, null);
                    positionTagTMP2.ReplaceXMLObjectTypeFromTo(positionTagTMP2.XMLObjectType, defMdTag.XMLObjectType, false);
                    // Example: robotIdx 2 gives "_2_1", so a template "ToolData" copy becomes
                    // "ToolData_2_1", and the tool becomes "Tool_2_1" with caption "Tool 2".
                    string nameSuf = "_" + robotIdx + "_" + 1;
                    positionTagTMP2.Id += nameSuf;

                    SCType controlTool = tmpToolTag.FindFirstNodeById("Tool2");
                    if (controlTool)
                    {
                        // The placeholder tool is typed as the mill tool connector, whatever the
                        // template held.
                        controlTool.Type = HolderConnectorApplicationSet.MillToolConnector.Id;
                        controlTool.Id = "Tool" + nameSuf;
                        controlTool.Caption = "Tool " + robotIdx;
                        SetToolChannel(controlTool, robotMech);
                    }

                    // Every value in the cloned block's matrices that names the template ToolData
                    // id is rewritten to the copy's id, so the clone reads its own dimensions.
                    // Example: "[MachineDimensions.ToolData.X]" becomes
                    // "[MachineDimensions.ToolData_2_1.X]".
                    var matrixTags = tmpToolTag.GetChildsByType("Matrix", true);
                    foreach (SCType tmpTag in matrixTags)
                    {
                        foreach (var dep in tmpTag.GetChildsContainsValue(positionTag.Id, true))
                        {
                            dep.DefaultValue = dep.DefaultValue.Replace(positionTag.Id, positionTagTMP2.Id);
                        }
                    }

                    // For RobotType.Universal the ImageFile value also carries a ToolData
                    // reference and is redirected the same way, and the copy's ToolLength is set
                    // to "0".
                    if (robotMech.RobotType == RobotType.Universal)
                    {
                        SCType visPropTag = tmpToolTag.GetChildByType("ImageFile");
                        if (visPropTag && visPropTag.DefaultValue != null)
                        {
                            visPropTag.DefaultValue = visPropTag.DefaultValue.Replace(positionTag.Id, positionTagTMP2.Id);
                        }
                        SCType machDimTLengthTag = positionTagTMP2.GetChildById("ToolLength");
                        if (machDimTLengthTag)
                        {
                            machDimTLengthTag.DefaultValue = "0";
                        }
                    }
                }
                else
                {
                    // The active effector takes index 0, which SaveEndEffector uses to clone its
                    // block next to the template instead of into the selector. With no active
                    // effector that first call returns null and the others still start at 1.
                    int effectorsCounter = 0;

                    resultList.Add((SaveEndEffector(robotMech, robotIdx, imagesPaths, activeEffector, machineCollection, toolBlockSelectorRepl, multiToolTBS, effectorsCounter), activeEffector));

                    foreach (var effector in endEffectorList)
                    {
                        // The active effector is already written above, so it is skipped to avoid
                        // a duplicate block.
                        if (effector != activeEffector)
                        {
                            resultList.Add((SaveEndEffector(robotMech, robotIdx, imagesPaths, effector, machineCollection, toolBlockSelectorRepl, multiToolTBS, ++effectorsCounter), effector));
                        }
                    }

                    string resultId = "";
                    // With two or more blocks they are grouped under a new MultiToolBlock that
                    // becomes the active node; a single block is referenced directly.
                    if (resultList.Count > 1)
                    {
                        var multiToolTBSXML = toolBlockSelectorRepl.AddChildType("MultiToolBlock", "Multi tool block", "TMachineNode", false);

                        foreach (var reslt in resultList)
                        {
                            // Null blocks are skipped here; they are removed from the result list
                            // at the end.
                            if (reslt.nodeBlock && multiToolTBSXML != reslt.nodeBlock)
                            {
                                multiToolTBSXML.SetChild(reslt.nodeBlock);
                            }
                        }

                        resultId = multiToolTBSXML.Id;
                    }
                    else if (resultList.Count == 1 && resultList[0].nodeBlock)
                    {
                        resultId = resultList[0].nodeBlock.Id;
                    }

                    // When no block was written, ActiveNode keeps its template value.
                    if (resultId.Length > 0)
                    {
                        toolBlockSelectorRepl.GetChildByType("ActiveNode").DefaultValue = resultId;
                    }
                }
            }
            // Removes pairs from a null active effector, for which SaveEndEffector returned null.
            resultList.RemoveAll(n => n.nodeBlock == null || n.mech == null);
            return resultList;
        }

        /// <summary>
        /// Writes one effector into the scheme and returns the connector block wrapping it, or null
        /// for a null effector. It clones the tool-block template, a ToolData copy and a
        /// spindle-model copy, renames them with the suffix "_robotIdx_(effectorIdx+1)", redirects
        /// the block's matrix references to the copies, then computes TCP and base placement values
        /// and writes them through the robot type's SetTCPMatrix_ and SetVisMatrix_ pair. Composite
        /// effectors also get a SpotAxesNode with one axis per spot axis and clone.
        /// </summary>
        private static SCType SaveEndEffector(
            Robot robotMech, int robotIdx,
            Dictionary<Node, string> imagesPaths, EndEffector endEffector,
            SCType schema, SCType toolBlockSelector, SCType toolBlockTemplate, int effectorIdx)
        {
            if (!endEffector)
            {
                return null;
            }

            // MachineDimensions is looked up among schema's parents by id and then by type; the
            // ToolData and spindle-model templates are read from it.
            SCType defMdTag = schema.FindFirstNodeByIdInParent("MachineDimensions");
            if (!defMdTag)
            {
                defMdTag = schema.FindFirstNodeByTypeInParent("MachineDimensions");
            }

            bool isWorkpiece = endEffector.HolderType.IsEqualsId(HolderConnectorApplicationSet.WorkpieceConnector.Id);

            SCType resultToolBlock = null;

            SCType toolDataTag = defMdTag.GetChildById("ToolData");
            SCType toolDataTmp = null;
            // The spindle-model template is SpindleModel, or SpindleModelRotation when there is
            // none; for RobotType.Universal it is the SpindleModel nested in ToolData instead.
            SCType spindleModelTag = defMdTag.GetChildById("SpindleModel");
            if (!spindleModelTag)
            {
                spindleModelTag = defMdTag.GetChildById("SpindleModelRotation");
            }

            if (robotMech.RobotType == RobotType.Universal)
            {
                spindleModelTag = toolDataTag.GetChildById("SpindleModel");
            }

            SCType tool2TMP = null;
            SCType spindleModelTMP = null;

            // Index 0 clones the block next to the template; later indexes clone it into the
            // selector, drop IsFixedLocation (set again below for a fixed effector), remove the
            // copied SpotAxesNode and start from an empty spindle model.
            if (effectorIdx == 0)
            {
                resultToolBlock = toolBlockTemplate.Parent.AddCloneSCTypeObject(toolBlockTemplate, null);
                resultToolBlock.ReplaceXMLObjectTypeFromTo(resultToolBlock.XMLObjectType, defMdTag.XMLObjectType, false);
                tool2TMP = resultToolBlock.FindFirstNodeById("Tool2");

                SetToolProperties(tool2TMP, endEffector, robotMech.AditionalToolTransform);

                toolDataTmp = defMdTag.AddCloneSCTypeObject(toolDataTag, null);
                toolDataTmp.ReplaceXMLObjectTypeFromTo(toolDataTmp.XMLObjectType, defMdTag.XMLObjectType, false);
                // For RobotType.Universal the spindle model is the one inside the new ToolData
                // copy, so no separate spindle tag is cloned.
                if (robotMech.RobotType == RobotType.Universal)
                {
                    spindleModelTMP = toolDataTmp.GetChildById("SpindleModel");
                }
                else
                {
                    spindleModelTMP = defMdTag.AddCloneSCTypeObject(spindleModelTag, null);
                    spindleModelTMP.ReplaceXMLObjectTypeFromTo(spindleModelTMP.XMLObjectType, defMdTag.XMLObjectType, false);
                }

                // The model path goes into ImageFileName of the spindle model for
                // RobotType.Universal and into the block's ImageFile otherwise; an unloaded model
                // writes an empty string.
                SCType newToolModelPath = robotMech.RobotType == RobotType.Universal ? spindleModelTMP.GetChildById("ImageFileName") : resultToolBlock.FindFirstNodeByType("ImageFile");
                if (newToolModelPath)
                {
                    newToolModelPath.DefaultValue = endEffector.BaseNode.VisualModel.IsLoaded() ? MachineNodeData.GetFileNameWithParentDir(endEffector.BaseNode.VisualModel.FileName) : "";
                }
            }
            else
            {
                resultToolBlock = toolBlockSelector.AddCloneSCTypeObject(toolBlockTemplate, null);
                resultToolBlock.ReplaceXMLObjectTypeFromTo(resultToolBlock.XMLObjectType, toolBlockSelector.XMLObjectType, false);
                resultToolBlock.RemoveAttributeValue(SCTypeAttribute.IsFixedLocation);
                tool2TMP = resultToolBlock.FindFirstNodeById("Tool2");

                SetToolProperties(tool2TMP, endEffector, robotMech.AditionalToolTransform);

                toolDataTmp = defMdTag.AddCloneSCTypeObject(toolDataTag, null);
                toolDataTmp.ReplaceXMLObjectTypeFromTo(toolDataTmp.XMLObjectType, defMdTag.XMLObjectType, false);
                SCType spotAxesXMLTMP = resultToolBlock.FindFirstNodeById("SpotAxesNode");
                if (spotAxesXMLTMP && spotAxesXMLTMP.Parent)
                {
                    spotAxesXMLTMP.Parent.RemoveChild(spotAxesXMLTMP);
                }
                SCType modelImageXML;
                if (robotMech.RobotType == RobotType.Universal)
                {
                    spindleModelTMP = toolDataTmp.GetChildById("SpindleModel");
                    modelImageXML = spindleModelTMP.GetChildById("ImageFileName");
                }
                else
                {
                    modelImageXML = resultToolBlock.FindFirstNodeByType("ImageFile");
                    spindleModelTMP = defMdTag.AddCloneSCTypeObject(spindleModelTag, null);
                    spindleModelTMP.ReplaceXMLObjectTypeFromTo(spindleModelTMP.XMLObjectType, defMdTag.XMLObjectType, false);
                    // The new spindle model starts empty; the SetVisMatrix_ setters add the
                    // translation and rotation children it needs.
                    spindleModelTMP.Childs.Clear();
                }

                if (modelImageXML)
                {
                    modelImageXML.DefaultValue = endEffector.BaseNode.VisualModel.IsLoaded() ? MachineNodeData.GetFileNameWithParentDir(endEffector.BaseNode.VisualModel.FileName) : "";
                }
            }

            // Effector info is written before the ids and captions below are set.
            endEffector.SetMechanismInfoToXMLNode(resultToolBlock);

            // Example: robotIdx 1 and effectorIdx 0 give "_1_1", so the tool becomes "Tool_1_1" or
            // "Workpiece_1_1"; effectorIdx 2 gives "_1_3". The placeholder in
            // PrepareRobotEndEffectors uses the same "_1_1" form.
            string nameSuffix = "_" + robotIdx + "_" + (effectorIdx + 1);
            resultToolBlock.Id = AxesParametersHelper.GetMachineAxisType(endEffector.BaseNode);
            resultToolBlock.Caption = endEffector.Caption;
            tool2TMP.Id = isWorkpiece ? "Workpiece" + nameSuffix : "Tool" + nameSuffix;
            tool2TMP.Caption = endEffector.Caption;
            if (!isWorkpiece)
            {
                // Workpieces get no Channel child.
                SetToolChannel(tool2TMP, robotMech);
            }

            // The suffixes must be applied before the references below are rewritten, since the
            // rewrite copies these new ids into the matrix values.
            toolDataTmp.Id += nameSuffix;
            toolDataTmp.Caption = resultToolBlock.Caption;

            spindleModelTMP.Id += nameSuffix;
            spindleModelTMP.Caption = "Spindle 3D model [" + endEffector.Caption + "]";

            var matrixTags = resultToolBlock.GetChildsByType("Matrix", true);
            foreach (SCType tmpTag in matrixTags)
            {
                // Every matrix value naming the template ToolData id is pointed at this effector's
                // copy.
                foreach (var dep in tmpTag.GetChildsContainsValue(toolDataTag.Id, true))
                {
                    dep.DefaultValue = dep.DefaultValue.Replace(toolDataTag.Id, toolDataTmp.Id);
                }
            }

            if (robotMech.RobotType == RobotType.Universal)
            {
                SCType visPropTag = resultToolBlock.GetChildByType("ImageFile");
                if (visPropTag && visPropTag.DefaultValue != null)
                {
                    // The ImageFile value of a RobotType.Universal block also names the spindle
                    // model between dots; it is redirected to the renamed copy along with the
                    // ToolData id.
                    visPropTag.DefaultValue = visPropTag.DefaultValue.Replace(toolDataTag.Id, toolDataTmp.Id).Replace("." + spindleModelTag.Id + ".", "." + spindleModelTMP.Id + ".");
                }
            }

            if (endEffector.TCPConnectionPlace.IsFixedLocation)
            {
                resultToolBlock.SetAttributeValue(SCTypeAttribute.IsFixedLocation, "True");
            }

            // Technological parameters part
            if (defMdTag && toolDataTmp)
            {
                // Tool length and TCP position are taken from the current model first; valid
                // calibration data replaces the TCP values below.
                float tempToolLength = endEffector.ToolLength;
                Vector3 tcpPosLeft = MathUtils.ExtractTranslationFromMatrix(endEffector.TCPConnectionPlace.Location.Matrix);

                //Звучит дикино, но оставляем его как: идеально для всех роботов
                //кроме эпсона, а эпсон исключаем, так как не знаем ориентацию его длины
                Vector3 CalcBasePos(Quaternion tcpRotLeftLocal, bool addToolLength)
                {
                    // CalcBasePos inverts tcpRotLeftLocal combined with the robot's additional
                    // tool transform, applies an Epson-only shift of minus the tool length along z
                    // converted to left-handed, then the templated TCP translation from
                    // TCPTransformHelper, and returns the resulting translation converted to
                    // right-handed, plus (0, 0, tool length) when addToolLength is set. Example:
                    // with identity rotations and no Epson shift, the result is the templated
                    // translation in right-handed form plus (0, 0, L).
                    Vector3 toolLengthVect = new Vector3(0, 0, tempToolLength); //Dont know the gap direction of the Epson robot
                    return MathUtils.ConvertPositionLH2RH(MathUtils.ExtractTranslationFromMatrix(
                            Matrix4x4.Rotate(tcpRotLeftLocal * MathUtils.EulerToQuaternion(robotMech.AditionalToolTransform)).inverse *
                            Matrix4x4.Translate(robotMech.RobotType == RobotType.Epson ? MathUtils.ConvertPositionRH2LH(-toolLengthVect) : Vector3.zero) *
                            Matrix4x4.Translate(TCPTransformHelper.GetRobotTemplatedTranslation_RCS(robotMech.RobotType, tcpPosLeft, true)))) +
                            (addToolLength ? toolLengthVect : Vector3.zero);
                }

                // tcpPosRight, tcpRotLeft and tcpRotEulerRight start from the TCP matrix and are
                // overridden when calibration data is valid.
                Vector3 tcpPosRight = MathUtils.ConvertPositionLH2RH(tcpPosLeft);

                Quaternion tcpRotLeft = MathUtils.ExtractRotationFromMatrix(endEffector.TCPConnectionPlace.Location.Matrix);

                Vector3 tcpRotEulerRight = MathUtils.ConvertAnglesLeftCS2RightCS(MathUtils.QuaternionToEuler(tcpRotLeft));

                // Valid calibration data wins over the model: the position is taken as stored, and
                // the rotation is decoded by the output format of the robot type.
                if (endEffector.IsCalibrationDataValid)
                {
                    tcpPosRight = endEffector.CalibrationData.Position;
                    tcpPosLeft = MathUtils.ConvertPositionRH2LH(endEffector.CalibrationData.Position);

                    TCPTransformHelper.ToolFrameOutputFormat order = TCPTransformHelper.GetRotationOrderByRobotType(robotMech.RobotType);
                    float[] rotData = endEffector.CalibrationData.Rotation;
                    // In the quaternion case only tcpRotLeft changes; tcpRotEulerRight keeps the
                    // angles computed from the TCP matrix.
                    if (order == TCPTransformHelper.ToolFrameOutputFormat.Quaternion && rotData.Length > 3)
                    {
                        // A temporary GameObject lets the helper build the rotation on a
                        // transform, and is destroyed right after.
                        GameObject tempObj = new GameObject();
                        tcpRotLeft = TCPTransformHelper.SetRotationFromQuaternionRightCS(tempObj.transform, new Quaternion(rotData[0], rotData[1], rotData[2], rotData[3]));
                        GameObject.Destroy(tempObj);
                    }
                    else if (order == TCPTransformHelper.ToolFrameOutputFormat.AxisAngleRad && rotData.Length > 2)
                    {
                        Vector3 vertRad = new Vector3(rotData[0], rotData[1], rotData[2]);
                        // 57.29578 is 180/π, turning radians into degrees. Example: (0, 0, 1.5708)
                        // becomes about (0, 0, 90).
                        tcpRotEulerRight = vertRad * 57.29578f;
                        tcpRotLeft = MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(tcpRotEulerRight));
                    }
                    else
                    {
                        // Any other format treats the first three values as right-handed Euler
                        // degrees.
                        tcpRotEulerRight = new Vector3(rotData[0], rotData[1], rotData[2]);
                        tcpRotLeft = MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(tcpRotEulerRight));
                    }
                }

                // The robot type's rotation order is applied to the right-handed Euler angles on a
                // temporary transform; its local rotation is the left-handed rotation used for the
                // visual placement.
                GameObject visTemp = new GameObject();
                TCPTransformHelper.SetRotationWithOrderRightCS(visTemp.transform, robotMech.RobotType, tcpRotEulerRight);
                Quaternion visTCPRotLeft = visTemp.transform.localRotation;
                GameObject.Destroy(visTemp);

                // The inverse of the TCP rotation, as right-handed Euler angles, is what several
                // SetVisMatrix_ setters receive as the base rotation.
                Matrix4x4 tcpMatrixLeft = Matrix4x4.Rotate(tcpRotLeft);
                tcpMatrixLeft = tcpMatrixLeft.inverse;
                Vector3 tcpAnglesRight = MathUtils.ConvertAnglesLeftCS2RightCS(MathUtils.QuaternionToEuler(tcpMatrixLeft.rotation));

                // The same inversion of the order-aware rotation gives visTCPRight, used by most
                // of the other setters.
                Matrix4x4 visTCPLeft = Matrix4x4.Rotate(visTCPRotLeft);
                visTCPLeft = visTCPLeft.inverse;
                Vector3 visTCPRight = MathUtils.ConvertAnglesLeftCS2RightCS(MathUtils.QuaternionToEuler(visTCPLeft.rotation));

                // Tool length is added along z for every type except Panasonic and Epson;
                // Panasonic adds it along y in its own branch below, and Epson subtracts it inside
                // CalcBasePos.
                Vector3 newBasePos = CalcBasePos(visTCPRotLeft, robotMech.RobotType != RobotType.Panasonic && robotMech.RobotType != RobotType.Epson);

                // ToolLength is written before the per-type branches, so every robot type records
                // it.
                toolDataTmp.SetValueToFindedId("ToolLength", MathUtils.FloatToString(tempToolLength));

                // Abb writes a quaternion, taken from the TCP matrix in right-handed form unless
                // valid calibration data holds four values. Round trip: q1..q4 read on import were
                // stored as (q2, q3, q4, q1), land in x, y, z, w here, and SetTCPMatrix_Abb writes
                // q1=w, q2=x, q3=y, q4=z, giving back the original values.
                if (robotMech.RobotType == RobotType.Abb)
                {
                    Matrix4x4 tcpMatrix = MathUtils.Convert_Matrix_LeftToRight(endEffector.TCPConnectionPlace.Location.Matrix * MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));
                    Vector4 tcpRotQuat = new Vector4(tcpMatrix.rotation.x, tcpMatrix.rotation.y, tcpMatrix.rotation.z, tcpMatrix.rotation.w);

                    if (endEffector.IsCalibrationDataValid)
                    {
                        float[] valArr = endEffector.CalibrationData.Rotation;
                        if (valArr.Length > 3)
                        {
                            tcpRotQuat.x = valArr[0];
                            tcpRotQuat.y = valArr[1];
                            tcpRotQuat.z = valArr[2];
                            tcpRotQuat.w = valArr[3];
                        }
                    }

                    SetTCPMatrix_Abb(toolDataTmp, tcpPosRight, tcpRotQuat);

                    // Abb's base position is computed from tcpRotLeft rather than the order-aware
                    // rotation, always with tool length; for a workpiece the visual matrix lives
                    // two levels above the tool node.
                    SetVisMatrix_Abb(spindleModelTMP, isWorkpiece ? tool2TMP.Parent.Parent : tool2TMP.Parent, CalcBasePos(tcpRotLeft, true), tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.Aubo)
                {
                    // Each branch pairs the type's TCP setter with its visual setter; the branches
                    // differ in which angle set the visual setter gets, visTCPRight here.
                    SetTCPMatrix_Aubo(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Aubo(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Comau)
                {
                    SetTCPMatrix_Comau(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Comau(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Cloos)
                {
                    SetTCPMatrix_Cloos(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    // Cloos passes tcpAnglesRight, the plain inverse of the TCP rotation, rather
                    // than the order-aware visTCPRight.
                    SetVisMatrix_Cloos(resultToolBlock, spindleModelTMP, newBasePos, tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.CRP)
                {
                    SetTCPMatrix_CRP(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_CRP(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Denso)
                {
                    SetTCPMatrix_Denso(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    // Denso also takes tcpAnglesRight.
                    SetVisMatrix_Denso(resultToolBlock, spindleModelTMP, newBasePos, tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.Epson)
                {
                    SetTCPMatrix_Epson(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Epson(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Estun)
                {
                    SetTCPMatrix_Estun(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Estun(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Ever)
                {
                    SetTCPMatrix_Ever(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Ever(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Fanuc)
                {
                    SetTCPMatrix_Fanuc(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Fanuc(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Hiwin)
                {
                    SetTCPMatrix_Hiwin(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Hiwin(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Hyundai)
                {
                    SetTCPMatrix_Hyundai(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    // Hyundai takes tcpAnglesRight as well.
                    SetVisMatrix_Hyundai(resultToolBlock, spindleModelTMP, newBasePos, tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.Kawasaki)
                {
                    SetTCPMatrix_Kawasaki(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Kawasaki(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Kuka || robotMech.RobotType == RobotType.Nachi || robotMech.RobotType == RobotType.OTC_Daihen || robotMech.RobotType == RobotType.SunLiFia)
                {
                    // Kuka, Nachi, OTC_Daihen and SunLiFia share one pair of setters writing A, B,
                    // C.
                    SetTCPMatrix_Kuka_Nachi_SunLiFia(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Kuka_Nachi_SunLiFia(resultToolBlock, spindleModelTMP, newBasePos, tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.Manutec)
                {
                    SetTCPMatrix_Manutec(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    // Manutec passes the non-inverted tcpRotEulerRight to its visual setter, which
                    // negates all three components itself.
                    SetVisMatrix_Manutec(resultToolBlock, spindleModelTMP, newBasePos, tcpRotEulerRight);
                }
                else if (robotMech.RobotType == RobotType.Mitsubishi)
                {
                    SetTCPMatrix_Mitsubishi(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Mitsubishi(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Motoman)
                {
                    SetTCPMatrix_Motoman(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Motoman(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Newker)
                {
                    SetTCPMatrix_Newker(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Newker(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Panasonic)
                {
                    // Panasonic's CalcBasePos call skipped the tool length, so it is added here
                    // along y instead of z.
                    newBasePos = newBasePos + new Vector3(0, tempToolLength, 0);
                    SetTCPMatrix_Panasonic(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Panasonic(resultToolBlock, spindleModelTMP, newBasePos, tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.Staubli)
                {
                    SetTCPMatrix_Staubli(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Staubli(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Toshiba)
                {
                    SetTCPMatrix_Toshiba(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    SetVisMatrix_Toshiba(resultToolBlock, spindleModelTMP, newBasePos, visTCPRight);
                }
                else if (robotMech.RobotType == RobotType.Turin)
                {
                    SetTCPMatrix_Turin(toolDataTmp, tcpPosRight, tcpRotEulerRight);
                    // Turin takes tcpAnglesRight.
                    SetVisMatrix_Turin(resultToolBlock, spindleModelTMP, newBasePos, tcpAnglesRight);
                }
                else if (robotMech.RobotType == RobotType.Universal)
                {
                    // RobotType.Universal writes axis-angle radians. With valid calibration data
                    // of at least three values, they go to the TCP as stored and to the visual
                    // setter negated, with the base position recomputed from a rotation built by
                    // SetTCPGameObjectTransformFromCalibrationData; otherwise the axis-angle of
                    // the TCP matrix goes to the TCP negated and to the visual matrix as computed.
                    if (endEffector.IsCalibrationDataValid && endEffector.CalibrationData.Rotation.Length > 2)
                    {
                        Vector3 visTCPxyz = new Vector3(endEffector.CalibrationData.Rotation[0], endEffector.CalibrationData.Rotation[1], endEffector.CalibrationData.Rotation[2]);

                        GameObject tempObj = new GameObject();
                        TCPTransformHelper.SetTCPGameObjectTransformFromCalibrationData(tempObj.transform, endEffector.CalibrationData, robotMech.RobotType, endEffector.ToolLength);
                        visTCPRotLeft = tempObj.transform.localRotation;
                        GameObject.Destroy(tempObj);

                        SetTCPMatrix_Universal(toolDataTmp, tcpPosRight, visTCPxyz);
                        SetVisMatrix_Universal(resultToolBlock, spindleModelTMP, CalcBasePos(visTCPRotLeft, true), -1f * visTCPxyz);
                    }
                    else
                    {
                        Vector3 visTCP = MathUtils.Matrix4x4ToAxisRads(MathUtils.Convert_Matrix_LeftToRight(endEffector.TCPConnectionPlace.Location.Matrix * MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity)));
                        SetTCPMatrix_Universal(toolDataTmp, tcpPosRight, -1f * visTCP);
                        SetVisMatrix_Universal(resultToolBlock, spindleModelTMP, newBasePos, visTCP);
                    }
                }

                // For a loaded model, its visual matrix, converted to right-handed, is stored in
                // the model's OSD data through OSDWriter.
                if (endEffector && endEffector.BaseNode.VisualModel && endEffector.BaseNode.VisualModel.IsLoaded())
                {
                    Matrix4x4 resVisTraLs = endEffector.BaseNode.VisualModel.Location.Matrix;
                    OSDWriter.SetMatrixToOSD(endEffector.BaseNode.VisualModel.FileName, MathUtils.Convert_Matrix_LeftToRight(resVisTraLs));
                }


                if (tool2TMP && tool2TMP.Parent)
                {
                    // VisualProperties are looked for on the block holding the tool, one level
                    // higher for a workpiece because of the WorkpieceBlock added by
                    // ConvertToolToWorkpiece.
                    SCType visTag = (isWorkpiece ? tool2TMP.Parent.Parent : tool2TMP.Parent).GetChildByType("VisualProperties");
                    if (visTag)
                    {
                        MachineNodeData.SetVisualProperties(visTag.Parent, endEffector.BaseNode.VisualModel);
                        // The visible tool holder id is set only for a tool, not a workpiece, and
                        // only when the assembly has at most one mechanism with tools.
                        if (!isWorkpiece && !AssemblyContext.SaveSession.SerializableAssembly.ContainsMoreThenOneMechanismsWithTools())
                        {
                            visTag.SetVisibleToolHolderID(tool2TMP.Id);
                        }
                    }

                    if (endEffector is CompositeEndEffector compositeEndEffector)
                    {
                        // Axes get this id plus a number: 1 for the SpotAxis, 2 and up for its
                        // clones.
                        string spotAxesXMLId = "AxisSpot";
                        Node.ConnectionType spotAxisConnType = compositeEndEffector.SpotAxis.GetIncomingConnectionType();
                        // All axes of this effector share one state parameter, numbered from the
                        // SpotAxesNode entries already in the selector, counted before this
                        // effector's node is added. Example: none found gives "SpotAxisPos1".
                        string stateParamId = "SpotAxisPos" + (toolBlockSelector.FindNodesById("SpotAxesNode", null).Count + 1);

                        SCType spotAxesXML = (isWorkpiece ? tool2TMP.Parent.Parent : tool2TMP.Parent).AddChildType("SpotAxesNode",
                            "SpotAxesNode", "TMachineNode", false);

                        // The Matrix child is added first, the position
                        // LoadCompositeEndEffectorNodes skips when reading axes back.
                        SCType axesXMLMatrix = spotAxesXML.AddChildObject("Matrix");

                        // Children are cloned one by one so the SpotAxesNode matrix starts out
                        // equal to the block's visual matrix.
                        foreach (var cXml in resultToolBlock.FindFirstNodeByType("VisMatrix").Childs)
                        {
                            axesXMLMatrix.AddCloneSCTypeObject(cXml, null);
                        }

                        {
                            //first time
                            if (MovableConnection.TryGetNodeBaseMovableConnection(compositeEndEffector.SpotAxis, out MovableConnection movableConnection))
                            {
                                // imagesPaths must hold an entry for the SpotAxis; its path is
                                // reused for every clone as well.
                                SCType axesCurrXMLItem = MachineAxisData.AddTMachineAxisWithMatrix(spotAxesXML, spotAxesXMLId + 1, stateParamId, imagesPaths[compositeEndEffector.SpotAxis], true, compositeEndEffector.SpotAxis.Location, compositeEndEffector.SpotAxis.VisualModel.Location, spotAxisConnType, robotMech.GetChannel(), false, true, true);
                                // Only linear axes carry a direction, converted back to
                                // right-handed for the file.
                                if (spotAxisConnType == Node.ConnectionType.Linear)
                                {
                                    Vector3 direction = MathUtils.ConvertAnglesLeftCS2RightCS(movableConnection.Direction);
                                    MachineAxisData.AddDirectionToNode(axesCurrXMLItem, direction);
                                }

                                var currentVisPropXMLItem = MachineNodeData.SetVisualProperties(axesCurrXMLItem, compositeEndEffector.SpotAxis.VisualModel);
                                if (!isWorkpiece)
                                {
                                    currentVisPropXMLItem.SetVisibleToolHolderID(tool2TMP.Id);
                                }

                                // The state parameter takes limits, home and design-time value
                                // from the SpotAxis's movable connection as text; a clamp id is
                                // written only for a gripper holder with ClampId of 0 or more,
                                // otherwise an empty string.
                                schema.AddNewMachinestate_CustomPosParam(axesCurrXMLItem,
                                                            compositeEndEffector.Caption + " axis position",
                                                            stateParamId,
                                                            compositeEndEffector.SpotAxis.AxisParameters.Address,
                                                            movableConnection.IsLimitsEnabled,
                                                            MathUtils.FloatToString(movableConnection.Min),
                                                            MathUtils.FloatToString(movableConnection.Max),
                                                            MathUtils.FloatToString(movableConnection.Home),
                                                            MathUtils.FloatToString(movableConnection.DesignTimeValue),
                                                            movableConnection.IsInverted,
                                                            compositeEndEffector.SpotAxis.AxisParameters.Scale,
                                                            Node.ConnectionType.Unset,
                                                            true,
                                                            compositeEndEffector.HolderType.IsEqualsId(HolderConnectorApplicationSet.GripperToolConnector.Id) && compositeEndEffector.SpotAxis.AxisParameters.ClampId >= 0 ? compositeEndEffector.SpotAxis.AxisParameters.ClampId.ToString() : "");
                            }

                            //clone time
                            List<Node> clonedNodes = compositeEndEffector.SpotAxis.ClonedNodes;
                            // Clones reuse movableConnection from the SpotAxis for their
                            // direction, and the shared stateParamId, so each follows the same
                            // axis position.
                            for (int cloneIdx = 0; cloneIdx < clonedNodes.Count; cloneIdx++)
                            {
                                Node clonedNode = clonedNodes[cloneIdx];
                                // Example: the first clone gets "AxisSpot2", the second
                                // "AxisSpot3".
                                SCType axesCurrXMLItem = MachineAxisData.AddTMachineAxisWithMatrix(spotAxesXML, spotAxesXMLId + (cloneIdx + 2), stateParamId, imagesPaths[compositeEndEffector.SpotAxis], true, clonedNode.Location, clonedNode.VisualModel.Location, spotAxisConnType, robotMech.GetChannel(), true, true, false);
                                // Clones also get the SpotAxis's scale parameter.
                                MachineAxisData.AddScaleParam(axesCurrXMLItem, compositeEndEffector.SpotAxis);
                                if (spotAxisConnType == Node.ConnectionType.Linear)
                                {
                                    var dir = MathUtils.ConvertAnglesLeftCS2RightCS(movableConnection.Direction);
                                    MachineAxisData.AddDirectionToNode(axesCurrXMLItem, dir);
                                }

                                var currentVisPropXMLItem = MachineNodeData.SetVisualProperties(axesCurrXMLItem, clonedNode.VisualModel);
                                if (!isWorkpiece)
                                {
                                    currentVisPropXMLItem.SetVisibleToolHolderID(tool2TMP.Id);
                                }
                            }
                        }
                    }
                }
            }

            // The connector block is written with an identity matrix and effectorIdx, then flagged
            // IsConnector, the attribute LoadToolBlockSelector checks to treat it as a connector
            // node on import.
            Matrix4x4 visMatrix4X4Right = Matrix4x4.identity;
            SCType connectorTagFull = ConnectorBlockData.AddConnectorBlock(
                resultToolBlock.Parent, effectorIdx,
                endEffector.Caption + " " + "ConnectorBlock",
                visMatrix4X4Right, false
            );

            connectorTagFull.SetAttributeValue(SCTypeAttribute.IsConnector, "True");

            // The tool block becomes a child of the connector block, so the returned connector,
            // not the tool block, is what callers group and reference.
            connectorTagFull.SetChild(resultToolBlock);

            return connectorTagFull;
        }

        #region Tool param setters

        //ABB
        private static void SetTCPMatrix_Abb(SCType toolData, Vector3 tcpPosRight, Vector4 quatVector)
        {
            // Position goes into X, Y, Z as given; the quaternion is written scalar first, q1=w
            // then q2..q4 = x, y, z, the order TryGetRotationValuesFromToolData and the loader
            // expect.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("q1", MathUtils.FloatToString(quatVector.w));
            toolData.SetValueToFindedId("q2", MathUtils.FloatToString(quatVector.x));
            toolData.SetValueToFindedId("q3", MathUtils.FloatToString(quatVector.y));
            toolData.SetValueToFindedId("q4", MathUtils.FloatToString(quatVector.z));
        }

        /// <summary>
        /// Returns early for a null spindle model, then clears it and writes TranslationX/Y/Z and
        /// RotationAngleX/Y/Z with x and y of the position swapped: base (1, 2, 3) is stored as
        /// TranslationX=2, TranslationY=1, TranslationZ=3. It then points the VisMatrix rotation
        /// references at this spindle model and adds translation entries T3..T5 that subtract the
        /// stored translations, naming Y before X again.
        /// </summary>
        private static void SetVisMatrix_Abb(SCType spindleModel, SCType toolBlockEnd, Vector3 newBasePos, Vector3 newBaseRot)
        {
            if (!spindleModel)
            {
                return;
            }
            spindleModel.Childs.Clear();
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);

            ChangeParamsAddressInVisMatrix(toolBlockEnd, "SpindleModel", spindleModel.Id, "RotationAngleX", "RotationAngleY", "RotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlockEnd, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Aubo
        private static void SetTCPMatrix_Aubo(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Aubo stores position unchanged and the right-handed Euler angles under A, B, C, the
            // ids read back for this type.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Aubo is the only visual setter here that keeps the position order x, y, z, with
        /// translation references in the same order; the first two rotation components are negated.
        /// Example: base (1, 2, 3) and rotation (10, 20, 30) give translations 1, 2, 3 and
        /// rotations -10, -20, 30.
        /// </summary>
        private static void SetVisMatrix_Aubo(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.x, newBasePos.y, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Comau
        private static void SetTCPMatrix_Comau(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Left CS
        {
            // Comau writes angles under Rz1, Ry, Rz2, the ids read back for Comau and Ever.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rz1", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz2", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Comau swaps x and y of the position and keeps the rotation as given; the
        /// spindle-prefixed ids are used, and AddSpindleModelTranslationAndRotations rounds the
        /// values.
        /// </summary>
        private static void SetVisMatrix_Comau(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Cloos
        private static void SetTCPMatrix_Cloos(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //RCS
        {
            // Cloos writes angles under A, B, C.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Cloos reverses the rotation components: rotation (10, 20, 30) is stored as X=30, Y=20,
        /// Z=10, with x and y of the position swapped.
        /// </summary>
        private static void SetVisMatrix_Cloos(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.z, newBaseRot.y, newBaseRot.x);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //CRP
        private static void SetTCPMatrix_CRP(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //RCS
        {
            // CRP writes angles under A, B, C.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// CRP swaps x and y of the position and negates the first two rotation components.
        /// </summary>
        private static void SetVisMatrix_CRP(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Denso
        private static void SetTCPMatrix_Denso(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Denso writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Denso swaps x and y of the position and keeps the rotation as given.
        /// </summary>
        private static void SetVisMatrix_Denso(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Epson
        private static void SetTCPMatrix_Epson(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Epson writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Epson removes any X, Y, Z children first, then writes the plain
        /// Translation/RotationAngle ids unrounded, with x and y swapped and the first two rotation
        /// components negated. In the VisMatrix, T0 of type TRotateY gets -RotationAngleX, T1 of
        /// type TRotateX gets -RotationAngleY and T2 of type TRotateZ gets -RotationAngleZ;
        /// translations go to T3..T5.
        /// </summary>
        private static void SetVisMatrix_Epson(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            spindleModel.RemoveChildById("X");
            spindleModel.RemoveChildById("Y");
            spindleModel.RemoveChildById("Z");
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);

            AddRotationParamsToVisMatrix(toolBlock, 0, "TRotateY", "TRotateX", "TRotateZ", "-[MachineDimensions." + spindleModel.Id + ".RotationAngleX]", "-[MachineDimensions." + spindleModel.Id + ".RotationAngleY]", "-[MachineDimensions." + spindleModel.Id + ".RotationAngleZ]");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Estun
        private static void SetTCPMatrix_Estun(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Estun writes angles under A, B, C.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Estun swaps x and y of the position and negates only the first rotation component.
        /// </summary>
        private static void SetVisMatrix_Estun(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, newBaseRot.y, newBaseRot.z);

            // Retypes the existing T0, T1, T2 entries to TRotateY, TRotateX, TRotateZ; when any of
            // the three is missing the VisMatrix is left as it is.
            ChangeRotationsOrderInVisMatrix(toolBlock, "TRotateY", "TRotateX", "TRotateZ");
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Ever
        private static void SetTCPMatrix_Ever(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Left CS
        {
            // Ever writes angles under Rz1, Ry, Rz2, the same ids as Comau.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rz1", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz2", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Ever swaps x and y of the position and negates the first two rotation components.
        /// </summary>
        private static void SetVisMatrix_Ever(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Fanuc
        private static void SetTCPMatrix_Fanuc(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Fanuc writes angles under W, P, R.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("W", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("P", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("R", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Fanuc swaps x and y of the position and negates the first two rotation components, as
        /// Ever does.
        /// </summary>
        private static void SetVisMatrix_Fanuc(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Hiwin
        private static void SetTCPMatrix_Hiwin(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Left CS
        {
            // Hiwin writes angles under A, B, C.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Hiwin follows the same steps as Epson: removes X, Y, Z, writes plain ids, and adds typed
        /// rotation entries T0..T2 and translations T3..T5.
        /// </summary>
        private static void SetVisMatrix_Hiwin(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            spindleModel.RemoveChildById("X");
            spindleModel.RemoveChildById("Y");
            spindleModel.RemoveChildById("Z");
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);

            AddRotationParamsToVisMatrix(toolBlock, 0, "TRotateY", "TRotateX", "TRotateZ", "-[MachineDimensions." + spindleModel.Id + ".RotationAngleX]", "-[MachineDimensions." + spindleModel.Id + ".RotationAngleY]", "-[MachineDimensions." + spindleModel.Id + ".RotationAngleZ]");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Hyundai
        private static void SetTCPMatrix_Hyundai(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Hyundai writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Hyundai swaps x and y of the position and keeps the rotation as given, as Denso does.
        /// </summary>
        private static void SetVisMatrix_Hyundai(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Kawasaki
        private static void SetTCPMatrix_Kawasaki(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Kawasaki writes angles under O, A, T.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("O", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("T", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Kawasaki swaps x and y of the position and negates the first two rotation components.
        /// </summary>
        private static void SetVisMatrix_Kawasaki(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Kuka, nachi, sunlifia
        private static void SetTCPMatrix_Kuka_Nachi_SunLiFia(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Left CS
        {
            // Kuka, Nachi, OTC_Daihen and SunLiFia write angles under A, B, C.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// This group reverses the rotation components to z, y, x as Cloos does, with x and y of
        /// the position swapped.
        /// </summary>
        private static void SetVisMatrix_Kuka_Nachi_SunLiFia(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.z, newBaseRot.y, newBaseRot.x);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Manutec
        private static void SetTCPMatrix_Manutec(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Manutec writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Manutec writes the plain ids unrounded, swaps x and y of the position and negates all
        /// three rotation components.
        /// </summary>
        private static void SetVisMatrix_Manutec(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, -newBaseRot.z);
            // The order of the value names only changes the order in which they are checked in
            // ChangeParamsAddressInVisMatrix.
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "RotationAngleY", "RotationAngleX", "RotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Mitsubishi
        private static void SetTCPMatrix_Mitsubishi(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Mitsubishi writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Mitsubishi writes the plain ids unrounded, swaps x and y of the position and keeps the
        /// rotation as given.
        /// </summary>
        private static void SetVisMatrix_Mitsubishi(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "RotationAngleX", "RotationAngleY", "RotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Motoman
        private static void SetTCPMatrix_Motoman(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Motoman writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Motoman swaps x and y of the position and negates the first two rotation components.
        /// </summary>
        private static void SetVisMatrix_Motoman(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Newker
        private static void SetTCPMatrix_Newker(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Left CS
        {
            // Newker writes angles under A, B, C.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("A", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("B", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("C", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Newker swaps x and y of the position and negates the first two rotation components.
        /// </summary>
        private static void SetVisMatrix_Newker(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, -newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Panasonic
        private static void SetTCPMatrix_Panasonic(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Panasonic writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Panasonic maps the position to (-x, -z, y) and reverses the rotation to z, y, x: base
        /// (1, 2, 3) becomes TranslationX=-1, TranslationY=-3, TranslationZ=2. Its translation
        /// entries start at T4, giving T4..T6.
        /// </summary>
        private static void SetVisMatrix_Panasonic(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, -newBasePos.x, -newBasePos.z, newBasePos.y, newBaseRot.z, newBaseRot.y, newBaseRot.x);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 4, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Staubli
        private static void SetTCPMatrix_Staubli(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Staubli writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Staubli writes the plain ids unrounded, swaps x and y of the position and negates only
        /// the first rotation component.
        /// </summary>
        private static void SetVisMatrix_Staubli(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, -newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "RotationAngleX", "RotationAngleY", "RotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Toshiba
        private static void SetTCPMatrix_Toshiba(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //Right CS do not invert z
        {
            // Toshiba writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Toshiba writes the plain ids unrounded, swaps x and y of the position and keeps the
        /// rotation as given.
        /// </summary>
        private static void SetVisMatrix_Toshiba(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "RotationAngleX", "RotationAngleY", "RotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Id + ".TranslationZ]");
        }

        //Turin
        private static void SetTCPMatrix_Turin(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotEulerRight) //RCS because test is don't understand LCS
        {
            // Turin writes angles under Rx, Ry, Rz.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotEulerRight.x)); //A or Rx
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotEulerRight.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotEulerRight.z));
        }

        /// <summary>
        /// Turin swaps x and y of the position and keeps the rotation as given, using the rounded
        /// spindle-prefixed ids.
        /// </summary>
        private static void SetVisMatrix_Turin(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 newBaseRot)
        {
            AddSpindleModelTranslationAndRotations(spindleModel, newBasePos.y, newBasePos.x, newBasePos.z, newBaseRot.x, newBaseRot.y, newBaseRot.z);
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "SpindleModelRotationAngleX", "SpindleModelRotationAngleY", "SpindleModelRotationAngleZ");
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationY]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationX]", "-[MachineDimensions." + spindleModel.Id + ".SpindleModelTranslationZ]");
        }

        //Universal
        private static void SetTCPMatrix_Universal(SCType toolData, Vector3 tcpPosRight, Vector3 tcpRotRads) //RCS 
        {
            // Unlike the other types, the Rx, Ry, Rz values here are radians, as produced by the
            // RobotType.Universal branch of SaveEndEffector.
            toolData.SetValueToFindedId("X", MathUtils.FloatToString(tcpPosRight.x));
            toolData.SetValueToFindedId("Y", MathUtils.FloatToString(tcpPosRight.y));
            toolData.SetValueToFindedId("Z", MathUtils.FloatToString(tcpPosRight.z));
            toolData.SetValueToFindedId("Rx", MathUtils.FloatToString(tcpRotRads.x));
            toolData.SetValueToFindedId("Ry", MathUtils.FloatToString(tcpRotRads.y));
            toolData.SetValueToFindedId("Rz", MathUtils.FloatToString(tcpRotRads.z));
        }

        /// <summary>
        /// Switches the VisMatrix convention to axis-angle radians, writes TranslationX/Y/Z and Rx,
        /// Ry, Rz unrounded into the spindle model with x and y swapped, and patches references
        /// twice: SpindleModel to this spindle model's id and ToolData to its parent's id.
        /// Translations go into the TComplexTransformation3d Translation group with a three-level
        /// path, for example "-[MachineDimensions.ToolData_1_1.SpindleModel_1_1.TranslationY]".
        /// </summary>
        private static void SetVisMatrix_Universal(SCType toolBlock, SCType spindleModel, Vector3 newBasePos, Vector3 rads)
        {
            ChangeConventionParamInVisMatrix(toolBlock, "AxisAngleRad");

            AddTranslationAndRotations(spindleModel, "TranslationX", "TranslationY", "TranslationZ", "Rx", "Ry", "Rz", newBasePos.y, newBasePos.x, newBasePos.z, rads.x, rads.y, rads.z);
            // The names are upper-cased to "RX", "RY", "RZ", and Contains compares
            // case-sensitively, so only references spelled in upper case are patched.
            ChangeParamsAddressInVisMatrix(toolBlock, "SpindleModel", spindleModel.Id, "Rx".ToUpper(), "Ry".ToUpper(), "Rz".ToUpper());

            // spindleModel.Parent is the ToolData copy, since for this robot type the spindle
            // model is taken from inside that copy.
            ChangeParamsAddressInVisMatrix(toolBlock, "ToolData", spindleModel.Parent.Id, "Rx".ToUpper(), "Ry".ToUpper(), "Rz".ToUpper());
            AddTranslationParamsToVisMatrix(toolBlock, 3, "-[MachineDimensions." + spindleModel.Parent.Id + "." + spindleModel.Id + ".TranslationY]", "-[MachineDimensions." + spindleModel.Parent.Id + "." + spindleModel.Id + ".TranslationX]", "-[MachineDimensions." + spindleModel.Parent.Id + "." + spindleModel.Id + ".TranslationZ]", true);
        }

        #endregion

        #region Tool block tags transform helpers
        /// <summary>
        /// Finds each of the six children by id in spindleModel, adding a Double child with a fixed
        /// caption when one is missing, then writes the six values. Existing children are reused,
        /// so a second call updates values instead of adding duplicates.
        /// </summary>
        private static void AddTranslationAndRotations(SCType spindleModel, string posParamX, string posParamY, string posParamZ, string rotParamX, string rotParamY, string rotParamZ, float posX, float posY, float posZ, float rotX, float rotY, float rotZ, bool roundFloat = false)
        {
            SCType tranX = spindleModel.GetChildById(posParamX);
            if (!tranX)
            {
                tranX = spindleModel.AddChildType(posParamX, "Translation X", "Double", false);
            }
            SCType tranY = spindleModel.GetChildById(posParamY);
            if (!tranY)
            {
                tranY = spindleModel.AddChildType(posParamY, "Translation Y", "Double", false);
            }
            SCType tranZ = spindleModel.GetChildById(posParamZ);
            if (!tranZ)
            {
                tranZ = spindleModel.AddChildType(posParamZ, "Translation Z", "Double", false);
            }
            SCType rotX1 = spindleModel.GetChildById(rotParamX);
            if (!rotX1)
            {
                rotX1 = spindleModel.AddChildType(rotParamX, "Rotation angle X", "Double", false);
            }
            SCType rotY1 = spindleModel.GetChildById(rotParamY);
            if (!rotY1)
            {
                rotY1 = spindleModel.AddChildType(rotParamY, "Rotation angle Y", "Double", false);
            }
            SCType rotZ1 = spindleModel.GetChildById(rotParamZ);
            if (!rotZ1)
            {
                rotZ1 = spindleModel.AddChildType(rotParamZ, "Rotation angle Z", "Double", false);
            }
            // roundFloat selects MathUtils.RoundFloatToString; the default writes the
            // MathUtils.FloatToString text.
            tranX.DefaultValue = roundFloat ? MathUtils.RoundFloatToString(posX) : MathUtils.FloatToString(posX);
            tranY.DefaultValue = roundFloat ? MathUtils.RoundFloatToString(posY) : MathUtils.FloatToString(posY);
            tranZ.DefaultValue = roundFloat ? MathUtils.RoundFloatToString(posZ) : MathUtils.FloatToString(posZ);
            rotX1.DefaultValue = roundFloat ? MathUtils.RoundFloatToString(rotX) : MathUtils.FloatToString(rotX);
            rotY1.DefaultValue = roundFloat ? MathUtils.RoundFloatToString(rotY) : MathUtils.FloatToString(rotY);
            rotZ1.DefaultValue = roundFloat ? MathUtils.RoundFloatToString(rotZ) : MathUtils.FloatToString(rotZ);
        }

        /// <summary>
        /// Uses the plain TranslationX/Y/Z and RotationAngleX/Y/Z ids without rounding.
        /// </summary>
        private static void AddTranslationAndRotations(SCType spindleModel, float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
        {
            AddTranslationAndRotations(spindleModel, "TranslationX", "TranslationY", "TranslationZ", "RotationAngleX", "RotationAngleY", "RotationAngleZ", posX, posY, posZ, rotX, rotY, rotZ);
        }

        /// <summary>
        /// Same get-or-add steps as above with the spindle-prefixed ids; unlike the plain variant,
        /// the values are always rounded.
        /// </summary>
        private static void AddSpindleModelTranslationAndRotations(SCType spindleModel, float posX, float posY, float posZ, float rotX, float rotY, float rotZ)
        {
            SCType tranX = spindleModel.GetChildById("SpindleModelTranslationX");
            if (!tranX)
            {
                tranX = spindleModel.AddChildType("SpindleModelTranslationX", "Translation X", "Double", false);
            }
            SCType tranY = spindleModel.GetChildById("SpindleModelTranslationY");
            if (!tranY)
            {
                tranY = spindleModel.AddChildType("SpindleModelTranslationY", "Translation Y", "Double", false);
            }
            SCType tranZ = spindleModel.GetChildById("SpindleModelTranslationZ");
            if (!tranZ)
            {
                tranZ = spindleModel.AddChildType("SpindleModelTranslationZ", "Translation Z", "Double", false);
            }
            SCType rotX1 = spindleModel.GetChildById("SpindleModelRotationAngleX");
            if (!rotX1)
            {
                rotX1 = spindleModel.AddChildType("SpindleModelRotationAngleX", "Rotation angle X", "Double", false);
            }
            SCType rotY1 = spindleModel.GetChildById("SpindleModelRotationAngleY");
            if (!rotY1)
            {
                rotY1 = spindleModel.AddChildType("SpindleModelRotationAngleY", "Rotation angle Y", "Double", false);
            }
            SCType rotZ1 = spindleModel.GetChildById("SpindleModelRotationAngleZ");
            if (!rotZ1)
            {
                rotZ1 = spindleModel.AddChildType("SpindleModelRotationAngleZ", "Rotation angle Z", "Double", false);
            }
            tranX.DefaultValue = MathUtils.RoundFloatToString(posX);
            tranY.DefaultValue = MathUtils.RoundFloatToString(posY);
            tranZ.DefaultValue = MathUtils.RoundFloatToString(posZ);
            rotX1.DefaultValue = MathUtils.RoundFloatToString(rotX);
            rotY1.DefaultValue = MathUtils.RoundFloatToString(rotY);
            rotZ1.DefaultValue = MathUtils.RoundFloatToString(rotZ);
        }

        /// <summary>
        /// Inside VisualProperties/VisMatrix, replaces the entries of types paramX, paramY and
        /// paramZ with new children numbered from startTNodeId, each holding the given value.
        /// Example: start 0 gives T0 typed paramX, T1 typed paramY, T2 typed paramZ. Nothing
        /// happens when either tag is missing.
        /// </summary>
        private static void AddRotationParamsToVisMatrix(SCType endEffectorNode, int startTNodeId, string paramX, string paramY, string paramZ, string valX, string valY, string valZ)
        {
            SCType visPropTagABB = endEffectorNode.GetChildByType("VisualProperties");
            if (visPropTagABB)
            {
                SCType visMatrixABB = visPropTagABB.GetChildByType("VisMatrix");
                if (visMatrixABB)
                {
                    var tx = visMatrixABB.GetChildByType(paramX);
                    if (tx)
                    {
                        visMatrixABB.RemoveChild(tx);
                    }
                    // Only the first existing child of that type is removed before the new one is
                    // added; the post-increment gives the first entry startTNodeId itself.
                    visMatrixABB.AddChildType("T" + startTNodeId++, null, paramX).DefaultValue = valX;

                    var ty = visMatrixABB.GetChildByType(paramY);
                    if (ty)
                    {
                        visMatrixABB.RemoveChild(ty);
                    }
                    visMatrixABB.AddChildType("T" + startTNodeId++, null, paramY).DefaultValue = valY;

                    var tz = visMatrixABB.GetChildByType(paramZ);
                    if (tz)
                    {
                        visMatrixABB.RemoveChild(tz);
                    }
                    visMatrixABB.AddChildType("T" + startTNodeId++, null, paramZ).DefaultValue = valZ;
                }
            }
        }

        /// <summary>
        /// Writes the three translation values into the VisMatrix under VisualProperties. In the
        /// default mode it replaces the TTranslateX/Y/Z entries with new children numbered from
        /// startTNodeId; with newMatrix it replaces X, Y, Z inside the Translation group of
        /// TComplexTransformation3d, adding that group if needed. Nothing happens when either tag
        /// is missing.
        /// </summary>
        private static void AddTranslationParamsToVisMatrix(SCType endEffectorNode, int startTNodeId, string valX, string valY, string valZ, bool newMatrix = false)
        {
            SCType visPropTagABB = endEffectorNode.GetChildByType("VisualProperties");
            if (visPropTagABB)
            {
                SCType visMatrixABB = visPropTagABB.GetChildByType("VisMatrix");
                if (visMatrixABB)
                {
                    // In this mode a VisMatrix without TComplexTransformation3d is left unchanged.
                    if (newMatrix)
                    {
                        SCType mt = visMatrixABB.GetChildByType("TComplexTransformation3d");
                        if (mt)
                        {
                            var tran = mt.GetChildByType("Translation");
                            if (!tran)
                            {
                                tran = mt.AddChildObject("Translation");
                            }
                            var tx = tran.GetChildByType("X");
                            if (tx)
                            {
                                tran.RemoveChild(tx);
                            }
                            tran.AddChildObject("X", valX);

                            var ty = tran.GetChildByType("Y");
                            if (ty)
                            {
                                tran.RemoveChild(ty);
                            }
                            tran.AddChildObject("Y", valY);

                            var tz = tran.GetChildByType("Z");
                            if (tz)
                            {
                                tran.RemoveChild(tz);
                            }
                            tran.AddChildObject("Z", valZ);
                        }
                    }
                    else
                    {
                        // Example: start 3 gives T3 typed TTranslateX, T4 TTranslateY, T5
                        // TTranslateZ, each replacing the first earlier entry of its type.
                        var tx = visMatrixABB.GetChildByType("TTranslateX");
                        if (tx)
                        {
                            visMatrixABB.RemoveChild(tx);
                        }
                        visMatrixABB.AddChildType("T" + startTNodeId++, null, "TTranslateX").DefaultValue = valX;

                        var ty = visMatrixABB.GetChildByType("TTranslateY");
                        if (ty)
                        {
                            visMatrixABB.RemoveChild(ty);
                        }
                        visMatrixABB.AddChildType("T" + startTNodeId++, null, "TTranslateY").DefaultValue = valY;

                        var tz = visMatrixABB.GetChildByType("TTranslateZ");
                        if (tz)
                        {
                            visMatrixABB.RemoveChild(tz);
                        }
                        visMatrixABB.AddChildType("T" + startTNodeId++, null, "TTranslateZ").DefaultValue = valZ;
                    }
                }
            }
        }

        //This functions work with strings, not with xml types, because their types cannot be known in advance.
        private static void ChangeParamsAddressInVisMatrix(SCType toolBlock, string replaceStrFrom, string replaceStrTo, params string[] values)
        {
            // With no names given there is nothing to match, so the tree is left untouched.
            if (values == null || values.Length == 0)
            {
                return;
            }
            // The surrounding dots limit the replace path to a whole path segment, so
            // "SpindleModel" at the start of "SpindleModelRotationAngleX" is not rewritten there.
            string strFrom = "." + replaceStrFrom + ".";
            string strTo = "." + replaceStrTo + ".";

            SCType visPropTagABB = toolBlock.GetChildByType("VisualProperties");
            if (visPropTagABB)
            {
                SCType visMatrixABB = visPropTagABB.GetChildByType("VisMatrix");
                if (visMatrixABB)
                {
                    // Only values that mention replaceStrFrom at all are examined.
                    foreach (var tagC in visMatrixABB.GetChildsContainsValue(replaceStrFrom, true))
                    {
                        foreach (var value in values)
                        {
                            if (tagC.DefaultValue.Contains(value))
                            {
                                if (!tagC.DefaultValue.Contains(strFrom))
                                {
                                    int index = tagC.DefaultValue.IndexOf(value);
                                    // The insert goes before the first occurrence of the name,
                                    // turning it into a path below the new node id.
                                    tagC.DefaultValue = tagC.DefaultValue.Insert(index, replaceStrTo + ".");
                                }
                                else
                                {
                                    tagC.DefaultValue = tagC.DefaultValue.Replace(strFrom, strTo);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the types of the T0, T1 and T2 VisMatrix entries to the first three given types,
        /// changing the order in which the rotations apply while keeping their values. Fewer than
        /// three types, or any of the three entries missing, leaves the matrix as it is.
        /// </summary>
        private static void ChangeRotationsOrderInVisMatrix(SCType toolBlock, params string[] types)
        {
            //правильный порядок вращения
            if (types == null || types.Length < 3)
            {
                return;
            }
            SCType visPropTagABB = toolBlock.GetChildByType("VisualProperties");
            if (visPropTagABB)
            {
                SCType visMatrixABB = visPropTagABB.GetChildByType("VisMatrix");
                if (visMatrixABB)
                {
                    // The entries are found by the ids AddRotationParamsToVisMatrix and the
                    // templates use, not by their current types.
                    var tx = visMatrixABB.GetChildById("T" + 0);
                    var ty = visMatrixABB.GetChildById("T" + 1);
                    var tz = visMatrixABB.GetChildById("T" + 2);
                    if (tx && ty && tz)
                    {
                        tx.Type = types[0];
                        ty.Type = types[1];
                        tz.Type = types[2];
                    }
                }
            }
        }

        /// <summary>
        /// Sets the value of the first Convention node found under the VisMatrix to newConvention;
        /// nothing changes when VisualProperties, VisMatrix or Convention is missing.
        /// </summary>
        private static void ChangeConventionParamInVisMatrix(SCType toolBlock, string newConvention)
        {
            SCType visPropTagABB = toolBlock.GetChildByType("VisualProperties");
            if (visPropTagABB)
            {
                SCType visMatrixABB = visPropTagABB.GetChildByType("VisMatrix");
                if (visMatrixABB)
                {
                    SCType conventionABB = visMatrixABB.FindFirstNodeByType("Convention");
                    if (conventionABB)
                    {
                        conventionABB.DefaultValue = newConvention;
                    }
                }
            }
        }

        #endregion
    }
}
