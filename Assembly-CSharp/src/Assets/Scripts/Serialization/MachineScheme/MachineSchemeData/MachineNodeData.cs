/*
 * Helpers for node-level children: an image file reference, a rotation matrix built from TRotateX,
 * TRotateY and TRotateZ entries, and visual properties. SetVisualProperties writes transparency
 * and visibility only when they differ from their defaults (transparence above 0, hidden) and
 * marks a default color with the Use3DModelColors attribute instead of writing channels.
 * GetVisualProperties starts from those same defaults, so any absent child reads back as its
 * default.
 */
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model;
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using Assets.Scripts.Helper.Transformations;
using static Assets.Scripts.Model.MachineScheme.SCTypeExtensions;
using Assets.Scripts.Common.Utils;
using static Assets.Scripts.Model.Node;
using Assets.Scripts.Common;
using Assets.Scripts.Model.VisualModels;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    public static class MachineNodeData
    {
        /// <summary>
        /// Returns the file name together with the name of its parent folder
        /// </summary>
        public static string GetFileNameWithParentDir(string fileName)
        {
            // Null or empty input gives an empty string.
            if(fileName == null || fileName.Length == 0)
            {
                return "";
            }
            var parentDirName = Path.GetFileName(Path.GetDirectoryName(fileName));
            // Example: "models/axis/a.stl" gives "axis\a.stl", joined with a backslash on every
            // platform. A bare "a.stl" has an empty directory and yields "\a.stl".
            return parentDirName + "\\" + Path.GetFileName(fileName);
        }

        /// <summary>
        /// Add image file name. If file doesn't exist nothing will happened.
        /// </summary>
        /// <returns></returns>
        public static SCType AddImageFile(this SCType xmlNode, string imagePath)
        {
            // The file must exist on disk when this is called; otherwise no child is added and
            // null is returned.
            if (!xmlNode || imagePath == null || !File.Exists(imagePath))
            {
                return null;
            }
            return xmlNode.AddChildObject("ImageFile", GetFileNameWithParentDir(imagePath), false);
        }

        /// <summary>
        /// Returns identity when there is no Matrix child. Rotations are collected in child order,
        /// and children of other types or with unparsable values are skipped. The list is converted
        /// from right-handed to left-handed order and applied one by one to a temporary GameObject,
        /// whose localToWorldMatrix becomes the result.
        /// </summary>
        public static Matrix4x4 ReadMarixFromAxisNodeEx(SCType node)
        {
            var result = Matrix4x4.identity;
            var transformNode = node.GetChildByType("Matrix");
            if (!transformNode)
            {
                return result;
            }

            var transformationsList = new List<(Vector3 rotatAxis, float angle)>();

            foreach (var childObject in transformNode.Childs)
            {
                if (childObject.IsEqualType("TRotateX") &&
                    MathUtils.ParseStrToFloat(childObject.DefaultValue, out float xOffset))
                {
                    transformationsList.Add((MathUtils.AxisX, xOffset));
                }
                else if (childObject.IsEqualType("TRotateY") &&
                    MathUtils.ParseStrToFloat(childObject.DefaultValue, out float yOffset))
                {
                    transformationsList.Add((MathUtils.AxisY, yOffset));
                }
                else if (childObject.IsEqualType("TRotateZ") &&
                    MathUtils.ParseStrToFloat(childObject.DefaultValue, out float zOffset))
                {
                    transformationsList.Add((MathUtils.AxisZ, zOffset));
                }
            }

            // A new GameObject starts with an identity transform, so an empty rotation list still
            // yields identity.
            var tempGo = new GameObject();
            
            foreach (var (rotatAxis, angle) in TCPTransformHelper.ConvertRotationOrderRightCS2LeftCS(transformationsList))
            {
                tempGo.transform.Rotate(rotatAxis, angle);
            }
            
            result = tempGo.transform.localToWorldMatrix;
            
            // The temporary object exists only to compose the rotations; it is destroyed after the
            // matrix has been copied out.
            Object.Destroy(tempGo);

            return result;
        }

        public static SCType SetVisualProperties(this SCType node, VisualModel visualModel)
        {
            if (!node)
            {
                return null;
            }
            var visualPropNode = node.GetChildByType("VisualProperties");
            if (!visualPropNode)
            {
                visualPropNode = node.AddChildObject("VisualProperties", null, false);
            }

            // When Transparence is 0 nothing is written here, so any existing IsTransparent and
            // Transparence children keep their earlier values.
            if (visualModel.Transparence > 0)
            {
                var isTransparentNode = visualPropNode.GetChildByType("IsTransparent");
                if (!isTransparentNode)
                {
                    isTransparentNode = visualPropNode.AddChildObject("IsTransparent", null, false);
                }
                isTransparentNode.DefaultValue = true.ToString();
                
                var transparenceNode = visualPropNode.GetChildByType("Transparence");
                if (!transparenceNode)
                {
                    transparenceNode = visualPropNode.AddChildObject("Transparence", null, false);
                }
                transparenceNode.DefaultValue = visualModel.Transparence.ToString();
            }
            // The default color is recorded only as the Use3DModelColors attribute, and no
            // channels are written. Any other color removes that attribute and writes or
            // overwrites the R, G and B children.
            if(visualModel.SkinColor == PublicConstants.OSDDefaultColor)
            {
                visualPropNode.SetAttributeValue(SCTypeAttribute.Use3DModelColors, (SCTypeAttributeValue)"True");
            }
            else
            {
                visualPropNode.RemoveAttributeValue(SCTypeAttribute.Use3DModelColors);
                var colorNode = visualPropNode.GetChildByType("Color");
                if (!colorNode)
                {
                    colorNode = visualPropNode.AddChildObject("Color", null, false);
                }
                var rChannelNode = colorNode.GetChildByType("R");
                if (!rChannelNode)
                {
                    rChannelNode = colorNode.AddChildObject("R", visualModel.SkinColor.r.ToString(), false);
                }
                else
                {
                    rChannelNode.DefaultValue = visualModel.SkinColor.r.ToString();
                }
                
                var gChannelNode = colorNode.GetChildByType("G");
                if (!gChannelNode)
                {
                    gChannelNode = colorNode.AddChildObject("G", visualModel.SkinColor.g.ToString(), false);
                }
                else
                {
                    gChannelNode.DefaultValue = visualModel.SkinColor.g.ToString();
                }
                var bChannelNode = colorNode.GetChildByType("B");
                if (!bChannelNode)
                {
                    bChannelNode = colorNode.AddChildObject("B", visualModel.SkinColor.b.ToString(), false);
                }
                else
                {
                    bChannelNode.DefaultValue = visualModel.SkinColor.b.ToString();
                }
            }
            // Visibility is written only when the model is hidden; a visible model adds no Visible
            // child.
            if (!visualModel.Visibility)
            {
                var visibilityNode = visualPropNode.GetChildByType("Visible");
                if (!visibilityNode)
                {
                    visibilityNode = visualPropNode.AddChildObject("Visible", null, false);
                }
                visibilityNode.DefaultValue = false.ToString();
            }
            return visualPropNode;
        }
        /// <summary>
        /// Returns false only when the node or its VisualProperties child is missing; the outputs
        /// then keep the default color, transparence 0 and visible true.
        /// </summary>
        public static bool GetVisualProperties(SCType node, out Color color, out float transparence, out bool visible)
        {
            color = PublicConstants.OSDDefaultColor;
            transparence = 0;
            visible = true;
            if (!node)
            {
                return false;
            }

            var visualPropNode = node.GetChildByType("VisualProperties");
            if(!visualPropNode)
            {
                return false;
            }
            var isTransparentNode = visualPropNode.GetChildByType("IsTransparent");
            // The IsTransparent value is matched against "True" ignoring case, and Transparence is
            // read only in that case.
            if (isTransparentNode && isTransparentNode.DefaultValue != null && 
                isTransparentNode.DefaultValue.Equals(true.ToString(), System.StringComparison.CurrentCultureIgnoreCase))
            {
                var transparenceNode = visualPropNode.GetChildByType("Transparence");
                if (transparenceNode && transparenceNode.ParseFloatDefaultValue(out float parseTransp))
                {
                    transparence = parseTransp;
                }
            }

            var useDefaultModelColors = visualPropNode.GetAttributeValue(SCTypeAttribute.Use3DModelColors);
            // Channels are read when the attribute is absent or equals "False"; when it says
            // "True", the default color is kept.
            if ((useDefaultModelColors == SCTypeAttributeValue.Undefined) || 
                (useDefaultModelColors != SCTypeAttributeValue.Undefined && useDefaultModelColors.Equals(false.ToString())))
            {
                var colorNode = visualPropNode.GetChildByType("Color");
                if (colorNode)
                {
                    float R = 0f, G = 0f, B = 0f;

                    var rChannelNode = colorNode.GetChildByType("R");
                    if (rChannelNode)
                    {
                        // A missing or unparsable channel counts as 0. Example: R "1", G missing
                        // and B "x" give Color(1, 0, 0).
                        if(!rChannelNode.ParseFloatDefaultValue(out R))
                        {
                            R = 0f;
                        }
                    }

                    var gChannelNode = colorNode.GetChildByType("G");
                    if (gChannelNode)
                    {
                        if (!gChannelNode.ParseFloatDefaultValue(out G))
                        {
                            G = 0f;
                        }
                    }

                    var bChannelNode = colorNode.GetChildByType("B");
                    if (bChannelNode)
                    {
                        if (!bChannelNode.ParseFloatDefaultValue(out B))
                        {
                            B = 0f;
                        }
                    }
                    color = new Color(R, G, B);
                }
            }
            var declaredVisibility = visualPropNode.GetChildByType("Visible");
            // Only a Visible value of "False", ignoring case, hides the model; any other text
            // keeps it visible.
            if (declaredVisibility && declaredVisibility.DefaultValue != null &&
                declaredVisibility.DefaultValue.Equals(false.ToString(), System.StringComparison.CurrentCultureIgnoreCase))
            {
                visible = false;
            }
            return true;
        }
    }
}
