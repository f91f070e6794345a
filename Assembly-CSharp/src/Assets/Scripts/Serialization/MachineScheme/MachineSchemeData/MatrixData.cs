/*
 * Builds and fills transformation nodes in an SCType tree. Unity left-handed matrices, Euler
 * angles and positions are converted to right-handed values through MathUtils. The results are
 * then either written as a 'Matrix' child, with one numbered TRotate or TTranslate node per
 * non-zero component, or stored in the Translation and Rotation children of a
 * 'TComplexTransformation3d' node. AddTComplexTransformation3d has to run before the Set and Add
 * value methods, because those methods look up the children it creates. SetMatrix can also hand a
 * converted image matrix to OSDWriter, and a node counter is passed by ref through
 * SetMatrixTransform so that the generated names stay contiguous.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Helper.Transformations;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Serialization.MachineScheme;
using Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    /// <summary>
    /// Static extension helpers that hold no state of their own; each method works only on the
    /// nodes passed in.
    /// </summary>
    public static class MatrixData
    {
        /// <summary>
        /// Sets the matrix data for a <see cref="SCType"/> node
        /// </summary>
        /// <param name="addMatrixToNode">Have the functions add the reconstructed matrix data to the node. If set to false, only set the matrix to the OSD file, located at imagePath.</param>
        public static void SetMatrix(this SCType node, Matrix4x4 jointLocalMatrix, Matrix4x4 imageMatrix, string imagePath, bool addMatrixToNode = true, bool setMatrixToOSD = true)
        {
            // Column 3 of the matrix holds the translation, and its w component is dropped when
            // the Vector4 is turned into a Vector3 before the handedness change.
            Vector3 posInCosys = MathUtils.ConvertPositionLH2RH(jointLocalMatrix.GetColumn(3));
            // Matrix4x4.rotation gives a quaternion whose Euler angles Unity reports in degrees in
            // the range 0 to 360; these are then converted to the right-handed convention.
            Vector3 rotInCosys = MathUtils.ConvertAnglesLeftCS2RightCS(jointLocalMatrix.rotation.eulerAngles);

            // The two flags are independent, so with both false the converted values are computed
            // and then discarded.
            if (addMatrixToNode)
            {
                MatrixData.AddMatrixToNode(node, rotInCosys, posInCosys);
            }
            if (setMatrixToOSD)
            {
                // The image matrix is converted as a whole matrix rather than through Euler
                // angles, and addMatrixToNode has no effect on this branch.
                OSDWriter.SetMatrixToOSD(imagePath, MathUtils.Convert_Matrix_LeftToRight(imageMatrix));
            }
        }

        /// <summary>
        /// Create TComplexTransformation3d for parent
        ///  has Translation (X, Y, Z) and Rotation (Change via parameter, R1-R3 or R4 for Quaternions) fields
        /// </summary>
        /// <param name="caption">The name of the transformation</param>
        public static SCType AddTComplexTransformation3d(SCType parent, string caption, TCPTransformHelper.ToolFrameOutputFormat outputFormat)
        {
            // SCType is tested through its bool conversion, so a missing parent returns null and
            // adds nothing.
            if (!parent)
                return null;
            List<SCType> tTransformations = parent.GetChildsByType("TComplexTransformation3d");

            // The new child is named from the count of existing TComplexTransformation3d children,
            // so with two already present it becomes T2; when there are none, both branches give
            // T0.
            SCType tTransform = tTransformations.Count > 0 ? parent.AddChildType("T" + tTransformations.Count, caption, "TComplexTransformation3d") : parent.AddChildType("T0", caption, "TComplexTransformation3d");

            // Every component starts as the text "0", so the Set and Add methods below have nodes
            // to update.
            var defVal = "0";
            var translation = tTransform.AddChildObject("Translation");
            translation.AddChildObject("X", defVal);
            translation.AddChildObject("Y", defVal);
            translation.AddChildObject("Z", defVal);
            var rotation = tTransform.AddChildObject("Rotation");
            // Convention stores the enum member name of outputFormat as text.
            rotation.AddChildObject("Convention", outputFormat.ToString());
            rotation.AddChildObject("R1", defVal);
            rotation.AddChildObject("R2", defVal);
            rotation.AddChildObject("R3", defVal);
            if (outputFormat == TCPTransformHelper.ToolFrameOutputFormat.Quaternion)
                rotation.AddChildObject("R4", defVal); // only used for the quaternion output format
            return tTransform;
        }

        /// <summary>
        /// Adds a new os type 'Matrix' as a sub node to the parent node
        /// The 'Matrix' can contain transformations
        /// </summary>
        public static SCType AddMatrixToNode(this SCType parent, Matrix4x4 matrixLCS)
        {
            // Rotation comes from the matrix's quaternion and translation from
            // ExtractTranslationFromMatrix, both converted to right-handed form before being
            // passed to the Vector3 overload.
            return AddMatrixToNode(parent, MathUtils.ConvertAnglesLeftCS2RightCS(matrixLCS.rotation.eulerAngles), MathUtils.ConvertPositionLH2RH(MathUtils.ExtractTranslationFromMatrix(matrixLCS)));
        }

        /// <summary>
        /// Rounds the component with MathUtils.RoundFloatToString, so the zero test in the string
        /// overload applies to the rounded text.
        /// </summary>
        private static void SetMatrixTransform(SCType matrix, ref int TNodeId, string type, float val)
        {
            var r1str = MathUtils.RoundFloatToString(val);
            SetMatrixTransform(matrix, ref TNodeId, type, r1str);
        }
        private static void SetMatrixTransform(SCType matrix, ref int TNodeId, string type, string val)
        {
            // Only the exact text "0" is skipped, and any other spelling of zero still produces a
            // node. A skipped component does not use up an id.
            if (val.Equals("0"))
                return;
            // The post-increment names the node with the current id and then advances the caller's
            // counter. For example, with a zero X rotation and a Y rotation of 90, the TRotateY
            // node is named T1 and the next node T2.
            var TNode = matrix.AddChildType("T" + TNodeId++, null, type);
            TNode.DefaultValue = val;
        }

        public static SCType AddMatrixToNode(this SCType parent, Vector3 eulerAngles, Vector3 position)
        {
            int TNodeId = 1;
            // Components are added in a fixed order: rotate X, Y, Z, then translate X, Y, Z.
            SCType matrix = parent.AddChildObject("Matrix");
            SetMatrixTransform(matrix, ref TNodeId, "TRotateX", eulerAngles.x);
            SetMatrixTransform(matrix, ref TNodeId, "TRotateY", eulerAngles.y);
            SetMatrixTransform(matrix, ref TNodeId, "TRotateZ", eulerAngles.z);
            SetMatrixTransform(matrix, ref TNodeId, "TTranslateX", position.x);
            SetMatrixTransform(matrix, ref TNodeId, "TTranslateY", position.y);
            SetMatrixTransform(matrix, ref TNodeId, "TTranslateZ", position.z);
            // A TNodeId still equal to 1 means every component was zero. In that case the empty
            // Matrix is detached from parent, but the detached node is still returned.
            if (TNodeId == 1)
                parent.RemoveChild(matrix);
            return matrix;
        }

        /// <summary>
        /// Takes pre-formatted strings, so no rounding is done, and unlike the Vector3 overload it
        /// keeps an empty Matrix node when all six values are "0".
        /// </summary>
        public static SCType AddMatrixToNode(this SCType parent, string posX, string posY, string posZ, string rotX, string rotY, string rotZ)
        {
            int TNodeId = 1;
            SCType matrix = parent.AddChildObject("Matrix");
            SetMatrixTransform(matrix, ref TNodeId, "TRotateX", rotX);
            SetMatrixTransform(matrix, ref TNodeId, "TRotateY", rotY);
            SetMatrixTransform(matrix, ref TNodeId, "TRotateZ", rotZ);
            SetMatrixTransform(matrix, ref TNodeId, "TTranslateX", posX);
            SetMatrixTransform(matrix, ref TNodeId, "TTranslateY", posY);
            SetMatrixTransform(matrix, ref TNodeId, "TTranslateZ", posZ);
            return matrix;
        }

        /// <summary>
        /// 'TComplexTransformation3d' node SCType should have a 'Rotation' child node
        /// </summary>
        public static SCType SetRotationValuesToTComplexTransformation3d(SCType transformationNode, params string[] values)
        {
            // Fewer than three values or a missing node leave the tree untouched, and the node is
            // returned as given.
            if (transformationNode && values.Length > 2)
            {
                var rotationNode = transformationNode.GetChildByType("Rotation");
                if (rotationNode)
                {
                    var r1Node = rotationNode.GetChildByType("R1");
                    r1Node.DefaultValue = values[0];
                    var r2Node = rotationNode.GetChildByType("R2");
                    r2Node.DefaultValue = values[1];
                    var r3Node = rotationNode.GetChildByType("R3");
                    r3Node.DefaultValue = values[2];
                    // A fourth value goes to R4, which AddTComplexTransformation3d creates only
                    // for the Quaternion format.
                    if (values.Length > 3)
                    {
                        var r4Node = rotationNode.GetChildByType("R4");
                        r4Node.DefaultValue = values[3];
                    }
                }
            }
            return transformationNode;
        }

        public static SCType SetRotationValuesToTComplexTransformation3d(SCType transformationNode, Vector3 eulerRot)
        {
            // Formats with float.ToString(), whereas the Add variants use
            // SCTypeExtensions.ConvertToStrValue.
            return MatrixData.SetRotationValuesToTComplexTransformation3d(transformationNode,
                                    new string[] { eulerRot.x.ToString(), eulerRot.y.ToString(), eulerRot.z.ToString() });
        }

        public static SCType AddRotationValuesToTComplexTransformation3d(SCType transformationNode, Vector3 eulerRot)
        {
            return MatrixData.AddRotationValuesToTComplexTransformation3d(transformationNode, new string[] {SCTypeExtensions.ConvertToStrValue(eulerRot.x),
            SCTypeExtensions.ConvertToStrValue(eulerRot.y), SCTypeExtensions.ConvertToStrValue(eulerRot.z)});
        }

        /// <summary>
        /// Has the same guards as the Set variant, but each value is appended to the existing
        /// DefaultValue by string concatenation, and R nodes that are absent are skipped.
        /// </summary>
        public static SCType AddRotationValuesToTComplexTransformation3d(SCType transformationNode, params string[] values)
        {
            if (transformationNode && values.Length > 2)
            {
                var rotationNode = transformationNode.GetChildByType("Rotation");
                if (rotationNode)
                {
                    var r1Node = rotationNode.GetChildByType("R1");
                    if (r1Node)
                    {
                        r1Node.DefaultValue += values[0];
                    }
                    var r2Node = rotationNode.GetChildByType("R2");
                    if (r2Node)
                    {
                        r2Node.DefaultValue += values[1];
                    }
                    var r3Node = rotationNode.GetChildByType("R3");
                    if (r3Node)
                    {
                        r3Node.DefaultValue += values[2];
                    }
                    if (values.Length > 3)
                    {
                        var r4Node = rotationNode.GetChildByType("R4");
                        if (r4Node)
                        {
                            r4Node.DefaultValue += values[3];
                        }
                    }
                }
            }
            return transformationNode;
        }

        /// <summary>
        /// 'TComplexTransformation3d' node SCType should have a 'Translation' child node
        /// </summary>
        public static SCType AddTranslationValuesToTComplexTransformation3d(SCType transformationNode, Vector3 pos)
        {
            return MatrixData.AddTranslationValuesToTComplexTransformation3d(transformationNode, new string[] {
                SCTypeExtensions.ConvertToStrValue(pos.x),
                SCTypeExtensions.ConvertToStrValue(pos.y),
                SCTypeExtensions.ConvertToStrValue(pos.z)
            });
        }

        /// <summary>
        /// Uses float.ToString() formatting, unlike the ConvertToStrValue used by the Add
        /// translation variant.
        /// </summary>
        public static SCType SetTranslationValuesToTComplexTransformation3d(SCType transformationNode, Vector3 pos)
        {
            return MatrixData.SetTranslationValuesToTComplexTransformation3d(transformationNode, new string[] {
                pos.x.ToString(),
                pos.y.ToString(),
                pos.z.ToString()
            });
        }

        /// <summary>
        /// Appends the X, Y and Z values as text to the Translation children. Values beyond the
        /// third are ignored, and missing children are skipped.
        /// </summary>
        public static SCType AddTranslationValuesToTComplexTransformation3d(SCType transformationNode, params string[] values)
        {
            if (transformationNode && values.Length > 2)
            {
                var transNode = transformationNode.GetChildByType("Translation");
                if (transNode)
                {
                    var prop = transNode.GetChildByType("X");
                    if (prop)
                        prop.DefaultValue += values[0];
                    prop = transNode.GetChildByType("Y");
                    if (prop)
                        prop.DefaultValue += values[1];
                    prop = transNode.GetChildByType("Z");
                    if (prop)
                        prop.DefaultValue += values[2];
                }
            }
            return transformationNode;
        }

        /// <summary>
        /// Overwrites X, Y and Z of the Translation child. At least three values are required, and
        /// any beyond three are ignored.
        /// </summary>
        public static SCType SetTranslationValuesToTComplexTransformation3d(SCType transformationNode, params string[] values)
        {
            if (transformationNode && values.Length > 2)
            {
                var transNode = transformationNode.GetChildByType("Translation");
                if (transNode)
                {
                    var prop = transNode.GetChildByType("X");
                    prop.DefaultValue = values[0];
                    prop = transNode.GetChildByType("Y");
                    prop.DefaultValue = values[1];
                    prop = transNode.GetChildByType("Z");
                    prop.DefaultValue = values[2];
                }
            }
            return transformationNode;
        }

    }
}
