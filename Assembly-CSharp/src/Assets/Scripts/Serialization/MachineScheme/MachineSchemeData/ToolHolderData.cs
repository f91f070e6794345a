/*
 * Builds machine-scheme SCType nodes for a saved assembly from live scene objects. AddExternalTool
 * hangs an external tool under a wrapper node, writes its pose relative to the main robot base
 * through SetCalibrationMatrix, and records its Unity location in MachineDimensions.
 * AddSTM_EndEffectorTemplate registers an end effector as a TMachineNode template with shared
 * HolderParams, an optional movable spot axis, and one tool holder per outgoing connection place.
 * Both methods read and advance counters on AssemblyContext.SaveSession, so every call consumes
 * new ids.
 */
using System.Collections.Generic;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Location = Assets.Scripts.Model.Location;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    public class ToolHolderData
    {
        /// <returns>не возвращается, если передан нулевой коннектор connectionPlace</returns>
        public static SCType AddExternalTool(SCType nodeWithConnectors, ConnectionPlace connectionPlace)
        {
            if (!connectionPlace)
                return null;

            // MachineDimensions is looked up by type first, then by id.
            var machineDimensions = nodeWithConnectors.FindFirstNodeByTypeInParent("MachineDimensions");
            if (!machineDimensions)
                machineDimensions = nodeWithConnectors.FindFirstNodeByIdInParent("MachineDimensions");

            // Post-increment: this call uses the current id and the next call gets one higher.
            var itemId = AssemblyContext.SaveSession.CurrentExternalToolId++;
            var mainRobot = AssemblyContext.SaveSession.MainRobot;
            var externalToolWrapper = nodeWithConnectors.AddChildType("ExternalToolWrapper" + itemId, null, "TMachineNode");
            externalToolWrapper.AddChildObject("Matrix").AddChildObject("BaseCS", "World");
            // For RobotType.Panasonic the type id gets New before ExternalTool; underscores in the
            // enum name are removed, so a value named A_B yields TABExternalTool.
            string rt = AssemblyContext.SaveSession.MainRobotType == RobotType.Panasonic ? "New" : "";
            var externalToolId = $"T{mainRobot.RobotType.ToString().Replace("_", "")}{rt}ExternalTool";

            // The template is cloned only for robot types without a usable external tool template,
            // and only while ResultSCCollection has no type with this id.
            if (Robot.IsLegacyOrNotExistsExternalToolsTemplate(AssemblyContext.SaveSession.MainRobotType) && !AssemblyContext.SaveSession.ResultSCCollection.Find(s => s.IsEqualId(externalToolId)))
            {
                if (!AssemblyContext.SaveSession.ExternalToolTemplate)
                    throw new System.Exception($"[AddExternalTool] external tool template not found. {connectionPlace.Caption}");

                var externalTool = AssemblyContext.SaveSession.ExternalToolTemplate.Clone();
                // The clone takes the XML object type of the target node so it fits that
                // collection.
                externalTool.ReplaceXMLObjectTypeFromTo(externalTool.XMLObjectType, nodeWithConnectors.XMLObjectType);
                AssemblyContext.SaveSession.SetCustomCollectionItem(externalTool);
            }
            var externalToolType = externalToolWrapper.AddChildType("ExternalTool" + itemId, "", externalToolId);
            externalToolType.AddChildObject("ExtToolNumber", itemId.ToString());
            var toolPos = externalToolType.AddChildObject("ToolPosition");
            // Motoman expects the caption inside ToolPosition; all other robot types get it
            // directly on the tool.
            if (mainRobot.RobotType == RobotType.Motoman)
                toolPos.AddChildObject("ExtToolCaption", connectionPlace.Caption);
            else
                externalToolType.AddChildObject("ExtToolCaption", connectionPlace.Caption);
            SetCalibrationMatrix(toolPos, connectionPlace, mainRobot);

            // The Unity location is saved under the external tool's id so it can be matched to
            // this node.
            MachineDimensionsData.SaveUnityLocation(machineDimensions, externalToolType.Id, connectionPlace.Caption, connectionPlace.Location);

            return externalToolWrapper;
        }

        private static void SetCalibrationMatrix(SCType toolPos, ConnectionPlace connectionPlace, Robot mainCalibrationRobot)
        {
            // Multiplying the inverse of the robot base matrix by the connection place world
            // matrix gives the place's pose in robot base coordinates.
            var mainBaseMatrix = Robot.GetRobotBaseMatrix(mainCalibrationRobot.BaseNode, true);
            var m = mainBaseMatrix.inverse * connectionPlace.World;
            //анализ матрицы совмещения
            var basePosition = MathUtils.ConvertPositionLH2RH(m.ExtractTranslationFromMatrix());
            toolPos.AddChildObject("X", basePosition.x.FloatToStr());
            toolPos.AddChildObject("Y", basePosition.y.FloatToStr());
            toolPos.AddChildObject("Z", basePosition.z.FloatToStr());

            (string, string, string, string) rotFieldsName = EditTCPTransformPanel.GetRotationFieldsNameByRobotType(mainCalibrationRobot.RobotType);
            var baseRotation = EditTCPTransformPanel.GetRotationFieldsValues(m.rotation, mainCalibrationRobot.RobotType);
            if (mainCalibrationRobot.RobotType == RobotType.Aubo)
            {
                // For Aubo the first two rotation values are negated before writing.
                baseRotation[0] *= -1;
                baseRotation[1] *= -1;
            }
            if (mainCalibrationRobot.RobotType == RobotType.SunLiFia)
            {
                // SunLiFia uses Z-X-Z angles, so its field names are replaced here.
                rotFieldsName.Item1 = "Rz1";
                rotFieldsName.Item2 = "Rx";
                rotFieldsName.Item3 = "Rz2";
            }
            if (baseRotation.Length > 3 && mainCalibrationRobot.RobotType == RobotType.Abb)
            {
                // ABB quaternions put the scalar part first: element 3 becomes q1 and elements 0
                // to 2 become q2 to q4.
                toolPos.AddChildObject("q1", baseRotation[3].FloatToStr());
                toolPos.AddChildObject("q2", baseRotation[0].FloatToStr());
                toolPos.AddChildObject("q3", baseRotation[1].FloatToStr());
                toolPos.AddChildObject("q4", baseRotation[2].FloatToStr());
            }
            else if (baseRotation.Length > 2)
            {
                // If fewer than three rotation values are produced, no rotation fields are
                // written.
                toolPos.AddChildObject(rotFieldsName.Item1, baseRotation[0].FloatToStr());
                toolPos.AddChildObject(rotFieldsName.Item2, baseRotation[1].FloatToStr());
                toolPos.AddChildObject(rotFieldsName.Item3, baseRotation[2].FloatToStr());
            }
        }

        /// <summary>
        /// Добавляет как STM_EndEffectorTemplate (TMachineNode)
        /// </summary>
        /// <returns>не возвращается, если передан нулевой endEffector</returns>
        public static SCType AddSTM_EndEffectorTemplate(EndEffector endEffector, string curEndEffectorXmlNodeId, SCType machineCollectionItem, ref int totalToolsCount)
        {
            if (!endEffector)
                return null;
            
            // The template takes its XML object type from machineCollectionItem and is registered
            // as a custom collection item before any children are added.
            var endEffectorTemplateInstance = new SCType("TMachineNode")
            {
                Id = curEndEffectorXmlNodeId,
                Mode = XMLMode.IsSCType,
                XMLObjectType = machineCollectionItem.XMLObjectType,
                Caption = endEffector.Caption
            };
            
            AssemblyContext.SaveSession.SetCustomCollectionItem(endEffectorTemplateInstance);
            
            // Images are keyed by scene node; later lookups assume the base node and spot axis
            // both have entries.
            var endEffectorImages = MachineSchemeDataConverter.CopyImagesToDestinationFolder(endEffector, 
                AssemblyContext.SaveSession.SchemeMainFolder);
            
            endEffectorTemplateInstance.AddImageFile(endEffectorImages[endEffector.BaseNode]);
            
            endEffectorTemplateInstance.SetMatrix(Matrix4x4.identity, endEffector.BaseNode.VisualModel.Location, endEffectorImages[endEffector.BaseNode], true);
            
            endEffectorTemplateInstance.SetVisualProperties(endEffector.BaseNode.VisualModel);
            
            // The HolderParams defaults are referenced below through [HolderParams.…]
            // placeholders, so holders and the spot axis share one channel and axis set.
            var holderParamsType = endEffectorTemplateInstance.AddChildType("HolderParams", null, "ComplexType");
            holderParamsType.AddChildType("Channel", null, "Integer").DefaultValue = "0";
            holderParamsType.AddChildType("XAxisID", null, "String").DefaultValue = "AxisX1";
            holderParamsType.AddChildType("YAxisID", null, "String").DefaultValue = "AxisY1";
            holderParamsType.AddChildType("ZAxisID", null, "String").DefaultValue = "AxisZ1";
            
            SCType spotAxisType;
            var connectionPlaces = new List<ConnectionPlace>();

            
            if (endEffector is CompositeEndEffector ceePlugin)
            {
                // Post-increment, like the external tool id, so each composite end effector gets
                // its own SpotAxis and E number.
                var currentAxisCounter = AssemblyContext.SaveSession.CurrentSTM_MovableToolBlockAxisId++;
                var incomingConnectionType = ceePlugin.SpotAxis.GetIncomingConnectionType();
                var axisID = "SpotAxis" + currentAxisCounter;
                spotAxisType = endEffectorTemplateInstance.AddTMachineAxisWithMatrix("MovableAxis", axisID, endEffectorImages[ceePlugin.SpotAxis],
                    isVisible: true,
                    ceePlugin.SpotAxis.Location,
                    ceePlugin.SpotAxis.VisualModel.Location,
                    connectionType: incomingConnectionType, channel: 0
                );
                // Replaces the fixed channel 0 passed above with a binding to
                // HolderParams.Channel.
                spotAxisType.GetChildByType("Channel").DefaultValue = "[HolderParams.Channel]";
                spotAxisType.SetVisualProperties(ceePlugin.SpotAxis.VisualModel);
                spotAxisType.AddScaleParam(ceePlugin.SpotAxis);

                // A position parameter is added only when the spot axis has a base movable
                // connection; its limits, home and design-time values are written as strings.
                if (MovableConnection.TryGetNodeBaseMovableConnection(ceePlugin.SpotAxis, out var connection))
                {
                    AssemblyContext.SaveSession.MachineCollection.AddNewMachinestate_PosParam(spotAxisType, axisID, "E" + currentAxisCounter, connection.IsLimitsEnabled,
                        connection.Min.ToString(), connection.Max.ToString(), connection.Home.ToString(), connection.DesignTimeValue.ToString(), incomingConnectionType);
                }

                connectionPlaces.AddRange(ceePlugin.SpotAxis.GetOutcomingConnectionPlaces());
            }
            else
            {
                // Without a spot axis, tool holders hang directly on the template.
                spotAxisType = endEffectorTemplateInstance;
                connectionPlaces.AddRange(endEffector.BaseNode.GetOutcomingConnectionPlaces(false));
            }

            var connectionPlaceSubIndex = 0;
            foreach (var connectionPlace in connectionPlaces)
            {
                
                var isHolderTypeCustom = endEffector.HolderType is CustomHolderConnectorApplication;
                // totalToolsCount is shared through ref. For example, starting at 2 with three
                // connection places yields Tool2, Tool3_1 and Tool4_2, with captions suffixed by
                // nothing, -1 and -2, and leaves the count at 5.
                var holderType = spotAxisType.AddChildType("Tool" + (totalToolsCount++) + (connectionPlaceSubIndex > 0 ? "_" + connectionPlaceSubIndex : ""),
                    caption: "T[Parameters.BlockNumber]" + (connectionPlaceSubIndex > 0 ? "-" + connectionPlaceSubIndex : ""),
                    type: isHolderTypeCustom ? "TToolHolderNode" : endEffector.HolderType.Id);
                // A custom holder uses the generic TToolHolderNode type and lists its supported
                // tool types; any other holder uses its own type id.
                if (isHolderTypeCustom)
                    ToolBlockData.SetSupportedToolTypes(holderType, endEffector.HolderType);
                
                holderType.AddChildObject("ID", "TT[Parameters.BlockNumber]" + (connectionPlaceSubIndex > 0 ? "-" + connectionPlaceSubIndex : ""));
                // Extra holders are numbered from the block number, plus 1, plus 2, and so on.
                holderType.AddChildObject("ToolNumber", "[Parameters.BlockNumber]" + (connectionPlaceSubIndex > 0 ? "+" + connectionPlaceSubIndex : ""));
                holderType.AddChildObject("Channel", "[HolderParams.Channel]");
                holderType.AddChildObject("XAxisID", "[HolderParams.XAxisID]");
                holderType.AddChildObject("YAxisID", "[HolderParams.YAxisID]");
                holderType.AddChildObject("ZAxisID", "[HolderParams.ZAxisID]");
                // Uses the connection place's local Location, not its world matrix.
                holderType.AddMatrixToNode(connectionPlace.Location);
                connectionPlaceSubIndex++;
            }

            
            return endEffectorTemplateInstance;
        }
    }
}
