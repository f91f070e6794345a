/*
 * Moves connector data between machine-scheme SCType nodes and the model's ConnectionPlace
 * objects, in both directions. SetConnectorDataToConnectionPlace reads a connector node. Ids
 * starting with "ExternalTool" become tool places whose caption, position and rotation come from
 * their own child nodes. Any other connector takes its flags, caption and pose from its axis node
 * in machineDimensions. AddNodeConnectorBlocks walks a node's outgoing places and writes each one
 * either as a ConnectorBlock child through AddConnectorBlock or as an external tool through
 * ToolHolderData, registering each ConnectorBlock it writes with AssemblyContext.SaveSession. The
 * workpiece-holder child links the two directions: the writer adds one for empty non-assembly
 * places, and the reader treats a connector without one as assembly equipment.
 */
using System;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    public static class ConnectorBlockData
    {
        /// <summary>
        /// Sets connector data to a node connection place using a machineDimension and from a mainRobotType
        /// </summary>
        public static void SetConnectorDataToConnectionPlace(SCType curXMLConnector, ConnectionPlace curOutcomingConnPlace, SCType machineDimensions, RobotType mainRobotType)
        {
            // Only the id prefix picks the branch: a tool connector is read from its own child
            // nodes, while every other connector resolves its pose against machineDimensions.
            if (curXMLConnector.Id.StartsWith("ExternalTool"))
            {
                curOutcomingConnPlace.Equipment = ConnectionPlace.ConnectableEquipment.Tool;
                // Caption is overwritten only when an ExtToolCaption child is found (tested
                // through SCType's bool conversion) with a non-null DefaultValue; otherwise the
                // place keeps the caption it already had.
                SCType externalToolCaptionElement = curXMLConnector.FindFirstNodeByType("ExtToolCaption");
                if (externalToolCaptionElement && externalToolCaptionElement.DefaultValue != null)
                {
                    curOutcomingConnPlace.Caption = externalToolCaptionElement.DefaultValue;
                }
                SCType externalToolPositionElement = curXMLConnector.FindFirstNodeByType("ToolPosition");
                if (externalToolPositionElement)
                {
                    // Looking for tool position:
                    if (ToolBlockData.TryGetFloatValuesFromToolData(externalToolPositionElement, out float[] toolPositions, "X", "Y", "Z"))
                    {
                        // toolPositions holds X, Y and Z in that order and is passed through
                        // ConvertPositionRH2LH before it is stored.
                        curOutcomingConnPlace.Location.Position = new Vector3(toolPositions[0], toolPositions[1], toolPositions[2]).ConvertPositionRH2LH();
                    }
                    // The number of values returned picks the rotation form: four or more are read
                    // as a quaternion, exactly three as three angles, and fewer leave
                    // Location.Rotation unchanged.
                    if (ToolBlockData.TryGetRotationValuesFromToolData(externalToolPositionElement, out float[] toolRotations, mainRobotType))
                    {
                        if (toolRotations.Length > 3)
                        {
                            // The first value is the scalar part, so the array is reordered into
                            // Quaternion(x, y, z, w); for example [1, 0, 0, 0] becomes
                            // Quaternion(0, 0, 0, 1), the identity, before the MathUtils matrix
                            // conversions are applied.
                            Matrix4x4 posInParent = MathUtils.Convert_Matrix_RightToLeft(
                                Matrix4x4.Rotate(new Quaternion(toolRotations[1], toolRotations[2], toolRotations[3], toolRotations[0]))
                                * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));
                            curOutcomingConnPlace.Location.Rotation = posInParent.rotation;
                        }
                        else if (toolRotations.Length > 2)
                        {
                            // Universal robots pass the three values negated to
                            // AxisRadsToMatrix4x4 and through the same matrix conversions as the
                            // quaternion case; all other robot types treat them as Euler angles
                            // via ConvertAnglesRightCS2LeftCS and EulerToQuaternion.
                            if (mainRobotType == RobotType.Universal)
                            {
                                Matrix4x4 poInParent = MathUtils.Convert_Matrix_RightToLeft(
                                    MathUtils.AxisRadsToMatrix4x4(
                                    -toolRotations[0],
                                    -toolRotations[1],
                                    -toolRotations[2])
                                    * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));
                                curOutcomingConnPlace.Location.Rotation = poInParent.rotation;
                            }
                            else
                            {
                                curOutcomingConnPlace.Location.Rotation = MathUtils.EulerToQuaternion(
                                    MathUtils.ConvertAnglesRightCS2LeftCS(new Vector3(
                                        toolRotations[0],
                                        toolRotations[1],
                                        toolRotations[2])), false);
                            }
                        }
                    }

                    // Location.Matrix is assigned only when the ToolPosition node has a parent
                    // whose id TryLoadNodeUnityLocation finds in machineDimensions, and this
                    // happens after position and rotation were set; the lookup's first out value
                    // is discarded.
                    if (
                        externalToolPositionElement.Parent &&
                        MachineDimensionsData.TryLoadNodeUnityLocation(machineDimensions, externalToolPositionElement.Parent.Id, out _, out Matrix4x4 parentMatrix))
                    {
                        curOutcomingConnPlace.Location.Matrix = parentMatrix;
                    }
                }
            }

            else
            {
                // Passing a null default makes the lookup yield null when the connector has no
                // TWorkpieceHolderNode child, and the checks below rely on that.
                SCType workpieceNullOrNode = curXMLConnector.GetChildByType("TWorkpieceHolderNode", (SCType)null);
                // A holder with id SimpleWorkpiece ends the method with the place untouched: no
                // equipment, caption, flags or pose are set.
                if (workpieceNullOrNode && workpieceNullOrNode.Id.Equals("SimpleWorkpiece"))
                    return;
                // Without a holder the place is assembly equipment, which mirrors
                // AddNodeConnectorBlocks writing assembly places without a holder child.
                if (!workpieceNullOrNode)
                    curOutcomingConnPlace.Equipment = ConnectionPlace.ConnectableEquipment.AssemblyEquipment;
                // Caption precedence is a non-empty holder caption first, then a non-empty
                // connector caption; if both are null or empty the existing caption stays.
                if (workpieceNullOrNode && workpieceNullOrNode.Caption != null && workpieceNullOrNode.Caption.Length > 0)
                    curOutcomingConnPlace.Caption = workpieceNullOrNode.Caption;
                else
                    if (curXMLConnector.Caption != null && curXMLConnector.Caption.Length > 0)
                        curOutcomingConnPlace.Caption = curXMLConnector.Caption;
                // Each flag is set from whether HaveAttribute reports the attribute;
                // AddNodeConnectorBlocks writes these attributes, as "True", only when the flag is
                // set.
                curOutcomingConnPlace.IsCalibrated = curXMLConnector.HaveAttribute(SCTypeAttribute.IsCalibrated);
                curOutcomingConnPlace.IsFixedLocation = curXMLConnector.HaveAttribute(SCTypeAttribute.IsFixedLocation);
                curOutcomingConnPlace.Location.Position = curXMLConnector.GetMatrix_Pos_FromAxisNode(machineDimensions, true, false);
                curOutcomingConnPlace.Location.Rotation = curXMLConnector.GetMatrix_Rot_FromAxisNode(machineDimensions, true);
            }
        }

        /// <summary>
        /// Adds a connector block to a parent node
        /// </summary>
        public static SCType AddConnectorBlock(SCType parent, int idx, string caption, Matrix4x4 localBlockMatrix, bool addWorkpieceHolder)
        {
            // Counts existing children whose id starts with ConnectorBlock, ignoring case, so that
            // a later block under the same parent gets a suffixed id.
            int existentConnectorBlocks = 0;
            foreach (SCType childConnector in parent.Childs)
            {
                if (childConnector.Id != null && childConnector.Id.StartsWith("ConnectorBlock", StringComparison.CurrentCultureIgnoreCase))
                    existentConnectorBlocks++;
            }
            // With idx 3 and no earlier blocks the suffix is "3"; with two earlier blocks it is
            // "3_2", giving ConnectorBlock3_2 and, when a holder is requested, Workpiece3_2.
            string idxStr = idx + (existentConnectorBlocks > 0 ? "_" + existentConnectorBlocks : "");
            SCType connectorBlock = parent.AddChildType("ConnectorBlock" + idxStr, null, "TMachineNode");
            // The translation column and the rotation of localBlockMatrix go through
            // ConvertPositionLH2RH and ConvertAnglesLeftCS2RightCS before AddMatrixToNode stores
            // them on the block.
            Vector3 position = ((Vector3)localBlockMatrix.GetColumn(3)).ConvertPositionLH2RH();
            Vector3 rotation = localBlockMatrix.rotation.eulerAngles.ConvertAnglesLeftCS2RightCS();
            connectorBlock.AddMatrixToNode(rotation, position);
            // With a workpiece holder the caption goes on the TWorkpieceHolderNode child and the
            // block itself gets none; without one the block carries the caption.
            if (addWorkpieceHolder){
                connectorBlock.AddChildType("Workpiece" + idxStr, caption, "TWorkpieceHolderNode");
            } else {
                connectorBlock.Caption = caption;
            }
            return connectorBlock;
        }

        /// <summary>
        /// Adds a connector block from the model into the machine scheme
        /// </summary>
        public static SCType AddNodeConnectorBlocks(this SCType baseNode, SCType nodeWithConnectors, Model.Node node)
        {
            // Stays null when the node has no outgoing places or only empty tool places, so the
            // caller receives the last block written, or null.
            SCType lastConnector = null;
            foreach (ConnectionPlace connPlace in node.GetOutcomingConnectionPlaces(false))
            {
                // Empty tool places go to ToolHolderData and are not registered with the save
                // session; a non-empty tool place falls through to the final branch and becomes a
                // ConnectorBlock.
                if (connPlace.IsEmpty() && connPlace.Equipment == ConnectionPlace.ConnectableEquipment.Tool)
                {
                    ToolHolderData.AddExternalTool(nodeWithConnectors, connPlace);
                }
                else if (connPlace.Equipment == ConnectionPlace.ConnectableEquipment.AssemblyEquipment)
                {
                    // no workpiece
                    lastConnector = AddConnectorBlock(nodeWithConnectors, node.Owner.Id, connPlace.Caption, connPlace.Location.Matrix, false);
                    // Assembly blocks never get a holder child or calibration flags, but the block
                    // is still registered with the save session against baseNode.
                    AssemblyContext.SaveSession.SetMechanismOutcommingConnector(baseNode, connPlace, lastConnector);
                }
                else
                {
                    // An empty place is written with a TWorkpieceHolderNode child that carries the
                    // caption; an occupied place puts the caption on the block itself.
                    bool onlyConnector = connPlace.IsEmpty();
                    lastConnector = AddConnectorBlock(nodeWithConnectors, node.Owner.Id, connPlace.Caption, connPlace.Location.Matrix, onlyConnector);
                    // Only true flags are written, as the string "True"; a false flag leaves the
                    // attribute absent, which the reader treats as false.
                    if (connPlace.IsCalibrated)
                    {
                        lastConnector.SetAttributeValue(SCTypeAttribute.IsCalibrated, "True");
                    }
                    if (connPlace.IsFixedLocation)
                    {
                        lastConnector.SetAttributeValue(SCTypeAttribute.IsFixedLocation, "True");
                    }
                    AssemblyContext.SaveSession.SetMechanismOutcommingConnector(baseNode, connPlace, lastConnector);
                }
            }
            return lastConnector;
        }
    }
}
