/*
 * Reads and writes the axis-related children of SCType scheme nodes: axis parameters, T-machine
 * axis elements with their matrix section, a direction vector and a scale value.
 * AddDirectionToNode and AddScaleParam look up a child before adding one, so calling them again
 * overwrites values; SaveAxisParameters and AddTMachineAxis add children without looking first.
 * Scale and inversion travel together: AddScaleParam stores a negative value for an inverted
 * movable connection, and ReadScaleParam splits a negative stored value back into a positive Scale
 * plus IsInverted set to true.
 */
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model;
using UnityEngine;
using Assets.Scripts.Helper.Transformations;
using static Assets.Scripts.Model.MachineScheme.SCTypeExtensions;
using Assets.Scripts.Common.Utils;
using static Assets.Scripts.Model.Node;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Model.VisualModels;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    public static class MachineAxisData
    {
        /// <summary>
        /// Save axis parameters in axis node
        /// </summary>
        /// <param name="addedAxisNode">axis node</param>
        /// <param name="curNode">source node</param>
        /// <param name="conn"></param>
        public static void SaveAxisParameters(SCType addedAxisNode, Node curNode, MovableConnection conn)
        {
            // Any missing part ends the call with nothing written.
            if (!addedAxisNode || !curNode || !curNode.AxisParameters || !conn)
            {
                return;
            }
            // Continues, the default control, is left out rather than written.
            if (curNode.AxisParameters.Control != AxisParameters.AxisControl.Continues)
            {
                addedAxisNode.AddChildObject("AxisControl", curNode.AxisParameters.Control.ToString(), false);
            }

            if (curNode.AxisParameters.HasBrake)
            {
                // Only a true brake flag is written; false is represented by the child being
                // absent.
                addedAxisNode.AddChildObject("HasBrake", true.ToString(), false);
            }

            if (curNode.GetIncomingConnectionType() == ConnectionType.Rotary)
            {
                // the flag is stored only when it differs from what the range (threshold 10000) implies
                if (!curNode.AxisParameters.SupportShortestPathRotation && ((conn.Max - conn.Min) > 10000) ||
                    (curNode.AxisParameters.SupportShortestPathRotation && (conn.Max - conn.Min) < 10000))
                {
                    // Worked case: Min 0 and Max 360 give a range of 360, below 10000, so the flag
                    // is written only when it is true. Min 0 and Max 20000 give 20000, so it is
                    // written only when false. A range of exactly 10000 matches neither branch, so
                    // nothing is written.
                    addedAxisNode.AddChildObject("SupportShortestPathRotation", 
                        curNode.AxisParameters.SupportShortestPathRotation.ToString(), false);
                }
            }
        }
        /// <summary>
        /// Add T-Machine axis Node (e.g. used in generating) with matrix section
        /// (TRotate[X,Y,Z])
        /// </summary>
        /// <param name="imagePath">File path to object. It is added through 'AddImageFile', only when the file exists</param>
        /// <param name="machineStateParamName">stored as the axis parameter name</param>
        /// <param name="setAxisParam">is used only in 'AddTMachineAxis'</param>
        /// <param name="channel">is used only in 'AddTMachineAxis'</param>
        public static SCType AddTMachineAxisWithMatrix(this SCType parent, string machineAxisType, string machineStateParamName, string imagePath, bool isVisible,
            Matrix4x4 jointMatrix, Matrix4x4 imageMatrix, ConnectionType connectionType, int channel, bool setAxisParam = true,
            bool addMatrixToNode = true, bool setMatrixToOSD = true)
        {
            // The axis node, with its ImageFile, AxisType, Channel and ParameterName children, is
            // built before SetMatrix receives it, so the matrix data lands on an already populated
            // node.
            var tMachineAxisNode = AddTMachineAxis(parent, machineAxisType, machineStateParamName,
                imagePath, isVisible, connectionType, channel, setAxisParam);
            MatrixData.SetMatrix(tMachineAxisNode, jointMatrix, imageMatrix, imagePath, addMatrixToNode, setMatrixToOSD);

            return tMachineAxisNode;
        }

        public static SCType AddTMachineAxis(SCType parent, string machineAxisType, string machineStateParamName, string imagePath, bool isVisible,
            ConnectionType connectionType, int channel, bool setAxisParam = true)
        {
            // The machine axis type serves as both the id and the caption of the new child, and
            // the element type is TMachineAxis.
            var axisNode = parent.AddChildType(machineAxisType, machineAxisType, "TMachineAxis", false);
            MachineNodeData.AddImageFile(axisNode, imagePath);
            // A connection type other than Rotary or Linear leaves the node with no AxisType
            // child.
            if(connectionType == ConnectionType.Rotary)
            {
                axisNode.AddChildObject("AxisType", "Rotary", false);
            }
            if (connectionType == ConnectionType.Linear)
            {
                axisNode.AddChildObject("AxisType", "Linear", false);
            }
            // A channel of zero or below writes no Channel child.
            if (channel > 0)
            {
                axisNode.AddChildObject("Channel", channel.ToString(), true);
            }
            if (setAxisParam)
            {
                axisNode.AddChildObject("ParameterName", machineStateParamName, false);
            }

            return axisNode;
        }

        /// <summary>
        /// Returns true whenever a Direction child exists, even if a component is missing. In that
        /// case findedDir stays at zero, so a caller cannot tell an absent component from a zero
        /// vector.
        /// </summary>
        public static bool TryGetDirection(SCType node, out Vector3 findedDir)
        {
            findedDir = Vector3.zero;

            var directionNode = node.GetChildByType("Direction");
            if (directionNode)
            {
                //After optimization 'X' is written in elem. name.
                var xNode = directionNode.GetChildByType("X");
                if (!xNode) //legacy code for 'deserialization' of visual scheme
                {
                    xNode = directionNode.GetChildById("X");
                }

                var yNode = directionNode.GetChildByType("Y");
                if (!yNode) //legacy code for 'deserialization' of visual scheme
                {
                    yNode = directionNode.GetChildById("Y");
                }

                var zNode = directionNode.GetChildByType("Z");
                if (!zNode) //legacy code for 'deserialization' of visual scheme
                {
                    zNode = directionNode.GetChildById("Z");
                }

                // All three components must be found; if any one is missing, none of them is read.
                if (xNode && yNode && zNode)
                {
                    findedDir.x = xNode.GetFloatDefaultValue();
                    findedDir.y = yNode.GetFloatDefaultValue();
                    findedDir.z = zNode.GetFloatDefaultValue();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Existing Direction, X, Y and Z children are found by type and reused, so a second call
        /// overwrites the three values instead of adding new elements. Returns null when no parent
        /// is given.
        /// </summary>
        public static SCType AddDirectionToNode(SCType parent, Vector3 dir)
        {
            if (!parent)
            {
                return null;
            }
            var directionNode = parent.GetChildByType("Direction");
            if (!directionNode)
            {
                directionNode = parent.AddChildObject("Direction", null, false);
            }

            var xNode = directionNode.GetChildByType("X");
            if (!xNode)
            {
                xNode = directionNode.AddChildObject("X", null, false);
            }

            var yNode = directionNode.GetChildByType("Y");
            if (!yNode)
            {
                yNode = directionNode.AddChildObject("Y", null, false);
            }

            var zNode = directionNode.GetChildByType("Z");
            if (!zNode)
            {
                zNode = directionNode.AddChildObject("Z", null, false);
            }

            xNode.DefaultValue = MathUtils.FloatToString(dir.x);
            yNode.DefaultValue = MathUtils.FloatToString(dir.y);
            zNode.DefaultValue = MathUtils.FloatToString(dir.z);

            return directionNode;
        }

        /// <summary>
        /// Leaves scale at 1 and returns false when the node is missing, it has no Scale child, the
        /// value is null or empty, or parsing fails.
        /// </summary>
        public static bool TryGetScaleParam(SCType xmlNode, out float scale)
        {
            var findResult = false;
            scale = 1.0f;
            if (!xmlNode)
            {
                return findResult;
            }

            var scaleNode = xmlNode.GetChildByType("Scale");
            if (scaleNode)
            {
                var scaleStr = scaleNode.DefaultValue;
                if(scaleStr != null && scaleStr.Length > 0)
                {
                    if(MathUtils.ParseStrToFloat(scaleStr, out float scaleTmp))
                    {
                        findResult = true;
                        scale = scaleTmp;
                    }
                }
            }
            return findResult;
        }

        /// <summary>
        /// Example: a stored "-2.5" sets Scale to 2.5 and IsInverted to true, while "2.5" sets
        /// Scale to 2.5 and IsInverted to false. If no scale is found, neither object is touched.
        /// </summary>
        public static void ReadScaleParam(SCType scNode, Node node)
        {
            if (!scNode || !node)
            {
                return;
            }
            if (TryGetScaleParam(scNode, out float scale))
            {
                if(node.AxisParameters)
                {
                    node.AxisParameters.Scale = scale;
                }

                var incomingConn = node.GetIncomingMovableConnection();
                if(incomingConn)
                {
                    // Inversion is reset before the sign is checked, so a positive stored scale
                    // clears an inversion left from an earlier read.
                    incomingConn.IsInverted = false;
                }

                // Without AxisParameters the sign still reaches the connection as inversion, but
                // the magnitude is not stored anywhere.
                if(scale < 0)
                {
                    if (node.AxisParameters)
                    {
                        node.AxisParameters.Scale *= -1;
                    }

                    if (incomingConn)
                    {
                        incomingConn.IsInverted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reuses an existing Scale child and gives it the parent's XMLObjectType. Example:
        /// isInverted true with scaleValue 2.5 stores -2.5, which ReadScaleParam turns back into
        /// 2.5 with inversion.
        /// </summary>
        public static SCType AddScaleParam(this SCType scNode, bool isInverted, float scaleValue)
        {
            if (!scNode)
            {
                return null;
            }
            var scaleNode = scNode.GetChildByType("Scale");
            if (!scaleNode)
            {
                scaleNode = scNode.AddChildObject("Scale", null, false);
            }
            scaleNode.XMLObjectType = scNode.XMLObjectType;
            var multiplier = isInverted ? -1 : 1;
            // Like the other writers, this goes through MathUtils.FloatToString.
            scaleNode.DefaultValue = MathUtils.FloatToString(multiplier * scaleValue);
            return scaleNode;
        }

        public static SCType AddScaleParam(this SCType scNode, Node node)
        {
            if (!scNode || !node)
            {
                return null;
            }
            // A node without AxisParameters is saved with scale 1, and one without a base movable
            // connection is saved as not inverted.
            var scale = node.AxisParameters ? node.AxisParameters.Scale : 1;
            var isInverted = false;
            if(MovableConnection.TryGetNodeBaseMovableConnection(node, out MovableConnection incomingMovableConn))
            {
                isInverted = incomingMovableConn.IsInverted;
            }
            return AddScaleParam(scNode, isInverted, scale);
        }
    }
}
