using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;

using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Helper.Transformations
{
    public class TCPTransformHelper
    {
        public enum ToolFrameOutputFormat
        {
            NormalVector,
            Quaternion,
            EulerXYZ,
            EulerXZY,
            EulerYXZ,
            EulerYZX,
            EulerZXY,
            EulerZYX,
            EulerXYX,
            EulerXZX,
            EulerYXY,
            EulerYZY,
            EulerZXZ,
            EulerZYZ,
            FixedXYZ,
            FixedXZY,
            FixedYXZ,
            FixedYZX,
            FixedZXY,
            FixedZYX,
            FixedXYX,
            FixedXZX,
            FixedYXY,
            FixedYZY,
            FixedZXZ,
            FixedZYZ,
            TwoAngAB,
            TwoAngAC,
            TwoAngBA,
            TwoAngBC,
            AxisAngleRad,
            AxisAngleDeg,
        }

        public static ToolFrameOutputFormat GetRotationOrderByRobotType(RobotType robotType)
        {
            switch (robotType)
            {
                case RobotType.Abb:
                    return ToolFrameOutputFormat.Quaternion;// Quaternion
                case RobotType.Aubo:
                    return ToolFrameOutputFormat.EulerXYZ; // EulerZYX > EulerXYZ
                case RobotType.Cloos:
                    return ToolFrameOutputFormat.EulerXYZ; // EulerZYX > EulerXYZ
                case RobotType.CRP:
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.Comau:
                    return ToolFrameOutputFormat.EulerZYZ; // EulerZYZ done
                case RobotType.Denso: // Meister use XYZ
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.Epson:
                    return ToolFrameOutputFormat.FixedZYX; // EulerZYX > FixedZYX
                case RobotType.Estun:
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.Ever:
                    return ToolFrameOutputFormat.EulerZYZ; // EulerZYZ
                case RobotType.Fanuc:
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.Hiwin:
                    return ToolFrameOutputFormat.FixedXYZ; // XYZ
                case RobotType.Hyundai:
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.Kawasaki:
                    return ToolFrameOutputFormat.EulerZYZ; // EulerZYZ done
                case RobotType.Kuka:
                    return ToolFrameOutputFormat.EulerZYX; // EulerZYX
                case RobotType.Manutec:
                    return ToolFrameOutputFormat.EulerZYX; // EulerZYX
                case RobotType.Mitsubishi:
                    return ToolFrameOutputFormat.Quaternion; // Quaternion
                case RobotType.Motoman:
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.Nachi:
                    return ToolFrameOutputFormat.EulerZYX; // EulerZYX
                case RobotType.Newker:
                    return ToolFrameOutputFormat.FixedXYZ;
                case RobotType.OTC_Daihen:
                    return ToolFrameOutputFormat.EulerZYX; // EulerZYX
                case RobotType.Panasonic:
                    return ToolFrameOutputFormat.EulerXYZ; // EulerXYZ
                case RobotType.Staubli:
                    return ToolFrameOutputFormat.EulerXYZ; // EulerXYZ
                case RobotType.SunLiFia:
                    return ToolFrameOutputFormat.FixedZXZ;
                case RobotType.Toshiba:
                    return ToolFrameOutputFormat.Quaternion; // Quaternion
                case RobotType.Turin:
                    return ToolFrameOutputFormat.EulerZYX; // EulerZYX done
                case RobotType.Universal:
                    return ToolFrameOutputFormat.AxisAngleRad;
                default:
                    return ToolFrameOutputFormat.NormalVector;
            }
        }

        /// <summary>
        /// List of tuples defininig left coordinate system rotations per axis and its value
        /// Order is robot specific
        /// </summary>
        /// <param name="robotType">Robot Type</param>
        /// <param name="rightEulerAngles">Right cordinate system euler angles in Unity coordinate (x,-y,-z)</param>
        /// <returns>List of tuples of LCS rotations per axis and its value </returns>
        public static List<(Vector3, float)> GetRotationOrderRightCSAngles(RobotType robotType, Vector3 rightEulerAngles, bool convertResultToLeft = true)
        {
            // The default is X, Y, Z with the angles as given. Robot types that fall to the
            // default case below keep this order.
            List<(Vector3, float)> Rotations = new List<(Vector3, float)>
            {
                (MathUtils.AxisX, rightEulerAngles.x),
                (MathUtils.AxisY, rightEulerAngles.y),
                (MathUtils.AxisZ, rightEulerAngles.z),
            };

            // Each case chooses which Unity axis each input angle turns about and in what order.
            // The order matters because Rotate is applied in Space.Self, one step at a time.
            // Swapping two entries gives a different final orientation for any angles not about a
            // single axis.
            switch (robotType)  // RCS based on DH frame + matrix
            {
                // flip x, -y, -z in DH LCS, x y z -> Z Y X
                case RobotType.Cloos:
                case RobotType.Kuka:
                case RobotType.Nachi:
                case RobotType.OTC_Daihen:
                case RobotType.SunLiFia:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.z),
                    };
                    break;
                // Unlike the Cloos and Kuka group, this uses the same Z Y X order but negates the
                // y and z angles.
                case RobotType.Aubo:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.x),
                        (MathUtils.AxisY, -rightEulerAngles.y),
                        (MathUtils.AxisX, -rightEulerAngles.z),
                    };
                    break;
                // flip x, -y, -z in DH LCS, x y z -> Z Y Z
                case RobotType.Comau:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisZ, rightEulerAngles.z),
                    };
                    break;
                case RobotType.CRP:
                case RobotType.Denso:
                case RobotType.Turin:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.x),
                    };
                    break;
                // Here x turns about Y and y turns about X, and only z is negated.
                case RobotType.Epson:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisY, rightEulerAngles.x),
                        (MathUtils.AxisX, rightEulerAngles.y),
                        (MathUtils.AxisZ, -rightEulerAngles.z),
                    };
                    break;
                case RobotType.Estun:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.x),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Z Y Z  done
                case RobotType.Ever:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisZ, rightEulerAngles.z),
                    };
                    break;
                case RobotType.Fanuc:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.x),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Z Y X done
                case RobotType.Hyundai:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.x),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> X Y Z done
                case RobotType.Hiwin:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisX, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisZ, rightEulerAngles.z),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Z Y Z done
                case RobotType.Kawasaki:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisZ, rightEulerAngles.z),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Y X Z done
                case RobotType.Manutec:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisY, rightEulerAngles.x),
                        (MathUtils.AxisX, rightEulerAngles.y),
                        (MathUtils.AxisZ, rightEulerAngles.z),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Z X Y
                case RobotType.Mitsubishi:
                case RobotType.Toshiba:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisX, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Z Y X
                case RobotType.Motoman:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.x),
                    };
                    break;
                // flip -y, -z in DH LCS, x y z -> Z Y X done
                case RobotType.Newker:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisZ, rightEulerAngles.z),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisX, rightEulerAngles.x),
                    };
                    break;
                // Keeps the X Y Z order and negates only z.
                case RobotType.Panasonic:
                    Rotations = new List<(Vector3, float)> {
                        (MathUtils.AxisX, rightEulerAngles.x),
                        (MathUtils.AxisY, rightEulerAngles.y),
                        (MathUtils.AxisZ, -rightEulerAngles.z),
                    };
                    break;
                // Abb and Universal are handled by quaternion or axis-angle paths in the setters.
                // This list is still returned, in the default X Y Z order, if it is called
                // directly.
                default: // ABB, Staubli, Universal, Unknown are quaternion+RTCP based -> DH 1st rotation can be ignored
                case RobotType.Abb:
                case RobotType.Staubli:
                case RobotType.Unknown:
                case RobotType.Universal:
                    break;
            }

            // When the result is not converted, the list stays in right-handed axes. Rotating a
            // Unity transform by it without converting would use the wrong axes.
            if (!convertResultToLeft) return Rotations;
            else return ConvertRotationOrderRightCS2LeftCS(Rotations);
        }

        /// <summary>
        /// List of tuples defininig left coordinate system rotations per axis
        /// LHS based on DH frame + matrix
        /// If convertResultToLeft = true - GetRotationOrderRightCSAngles returns LHS based on DH frame + matrix else it will return RHS based on DH frame + matrix
        /// Order is robot specific
        /// Should match GetRotationOrderRightCSAngles conventions
        /// </summary>
        /// <param name="robotType">Robot Type</param>
        /// <param name="leftEulerAngles">Left coordinate system euler angles (-x,y,z)</param>
        /// <returns>List of tuples of LCS rotations per axis</returns>
        public static List<(Vector3, float)> GetRotationOrderLeftCSAngles(RobotType robotType, Vector3 leftEulerAngles, bool convertResultToLeft = true)
        {
            // The left-handed angles are first converted to right-handed ones, so both entry
            // points share one table of per-robot orders.
            return GetRotationOrderRightCSAngles(robotType, MathUtils.ConvertAnglesLeftCS2RightCS(leftEulerAngles), convertResultToLeft);
        }

        /// <summary>
        /// Convert right coordinate system rotation list on axis Z by PI rads
        /// </summary>
        /// <param name="listRightRotations">List of rotation tuples in right CS</param>
        /// <returns>List of rotation tuples in left CS</returns>
        public static List<(Vector3, float)> ConvertRotationOrderRightCS2LeftCS(List<(Vector3, float)> listRightRotations)
        {
            // Maps each step of a right-handed rotation list into left-handed scene axes: X
            // becomes Z with the same angle, Y becomes X negated, Z becomes Y negated. Example:
            // (Y, 30) becomes (X, -30).
            List<(Vector3, float)> Rotations = new List<(Vector3, float)>();

            foreach ((Vector3, float) rotation in listRightRotations)
            {
                Vector3 changedRotation = rotation.Item1;
                float changedAngle = rotation.Item2;

                // The axes are compared with ==, so only exact unit axes are remapped. Any other
                // axis vector passes through with its angle unchanged. The step order is kept, so
                // the composed rotation keeps its order.
                if (rotation.Item1 == MathUtils.AxisX)
                {
                    changedRotation = MathUtils.AxisZ;
                }
                else if (rotation.Item1 == MathUtils.AxisY)
                {
                    changedRotation = MathUtils.AxisX;
                    changedAngle *= -1;
                }
                else if (rotation.Item1 == MathUtils.AxisZ)
                {
                    changedRotation = MathUtils.AxisY;
                    changedAngle *= -1;
                }

                Rotations.Add((changedRotation, changedAngle));
            }

            return Rotations;
        }

        /// <summary>
        /// Convert left coordinate system rotation list on axis Y by PI rads
        /// </summary>
        /// <param name="listLeftRotations">List of rotation tuples in left CS</param>
        /// <returns>List of rotation tuples in right CS</returns>
        public static List<(Vector3, float)> ConvertRotationOrderLeftCS2RightCS(List<(Vector3, float)> listLeftRotations)
        {
            // This is the inverse of ConvertRotationOrderRightCS2LeftCS. X goes to Y negated, Y
            // goes to Z negated, and Z goes to X unchanged. Example: (X, -30) becomes (Y, 30),
            // which undoes the (Y, 30) to (X, -30) step.
            List<(Vector3, float)> Rotations = new List<(Vector3, float)>();

            foreach ((Vector3, float) rotation in listLeftRotations)
            {
                Vector3 changedRotation = rotation.Item1;
                float changedAngle = rotation.Item2;

                if (rotation.Item1 == MathUtils.AxisX)
                {
                    changedRotation = MathUtils.AxisY;
                    changedAngle *= -1;
                }
                else if (rotation.Item1 == MathUtils.AxisY)
                {
                    changedRotation = MathUtils.AxisZ;
                    changedAngle *= -1;
                }
                else if (rotation.Item1 == MathUtils.AxisZ)
                {
                    changedRotation = MathUtils.AxisX;
                }

                Rotations.Add((changedRotation, changedAngle));
            }

            return Rotations;
        }

        /// <summary>
        /// Set provided target transform Left CS rotation per robot type rotation model
        /// </summary>
        /// <param name="target">Transform to set</param>
        /// <param name="robotType">Robot Type</param>
        /// <param name="rotation">LH quaternion rotation</param>
        public static void SetRotationWithOrderLeftCS(Transform target, RobotType robotType, Quaternion rotation)
        {
            // The transform is reset first because the Rotate calls below add to the current
            // rotation. Without the reset, calling this twice would stack the rotations.
            target.localRotation = Quaternion.identity;

            // Abb and any type whose format is AxisAngleRad (Universal) skip the Euler
            // decomposition and take the quaternion directly.
            if (robotType == RobotType.Abb || GetRotationOrderByRobotType(robotType) == ToolFrameOutputFormat.AxisAngleRad)
            {
                SetRotationFromQuaternionLeftCS(target, rotation);
                return;
            }

            // The quaternion is broken into Euler angles and then rebuilt one axis at a time in
            // the robot's order. The result depends on the Euler convention that QuaternionToEuler
            // returns.
            List<(Vector3, float)> rotations = GetRotationOrderLeftCSAngles(robotType, MathUtils.QuaternionToEuler(rotation));

            foreach ((Vector3, float) eulerAxis in rotations)
            {
                target.Rotate(eulerAxis.Item1, eulerAxis.Item2, Space.Self);
            }
        }

        /// <summary>
        /// Set provided target transform Left CS rotation per robot type rotation model with given rotation quaternion
        /// https://www.reddit.com/r/Unity3D/comments/uh7lz9/reproducing_euler_angles_in_unity_from_unity3drgb/ (Rotate before Y)
        /// Eulers - https://www.reddit.com/r/Unity3D/comments/uh7lz9/reproducing_euler_angles_in_unity_from_unity3drgb/
        /// </summary>
        /// <param name="target">Transform to set</param>
        /// <param name="robotType">Robot Type</param>
        /// <param name="rightEulerAngles">LCS euler angles from mechansim (3rd party software)</param>
        public static Quaternion SetRotationWithOrderRightCS(Transform target, RobotType robotType, Vector3 rightEulerAngles, Quaternion? startRot = null)
        {            
            // apply the change from one unity rotation to another so that the Rotate(1,0,0) actations stay local
            target.localRotation = startRot == null ? Quaternion.identity : (Quaternion)startRot;

            // For Abb and AxisAngleRad types, the mirrored Euler angles are assigned in one step
            // through localEulerAngles. This replaces any startRot set just above.
            if (robotType == RobotType.Abb || GetRotationOrderByRobotType(robotType) == ToolFrameOutputFormat.AxisAngleRad)
            {
                target.localEulerAngles = MathUtils.ConvertAnglesRightCS2LeftCS(rightEulerAngles);
                return target.localRotation;
            }

            List<(Vector3, float)> rotations = GetRotationOrderRightCSAngles(robotType, rightEulerAngles);
            foreach ((Vector3, float) eulerAxis in rotations)
            {
                target.Rotate(eulerAxis.Item1, eulerAxis.Item2, Space.Self); // applies individual rotations on axes per defined order
            }

            // The returned quaternion is built straight from the mirrored angles, not read from
            // the transform. For robots with a custom order, it can differ from the target's final
            // localRotation.
            return MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(rightEulerAngles));
        }

        public static Quaternion SetRotationFromQuaternionRightCS(Transform target, Quaternion q)
        {
            // Conjugates the right-handed rotation into left-handed space: convert to right, apply
            // q, then convert back to left. Only the rotation part of the result is used.
            Matrix4x4 tcpLocationRotationChange = MathUtils.Convert_Matrix_RightToLeft(MathUtils.QuaternionToMatrix4x4(q) * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));
            return SetRotationFromQuaternionLeftCS(target, tcpLocationRotationChange.rotation);
        }

        public static Quaternion SetRotationFromQuaternionLeftCS(Transform target, Quaternion q, Quaternion? startRot = null)
        {
            // With startRot, q is applied after startRot in its local frame (startRot * q). The
            // value is both assigned and returned.
            return target.localRotation = startRot == null ? q : (Quaternion)startRot * q;
        }

        /// <summary>
        /// Set transform rotation with axis angle rads from right CS
        /// </summary>
        public static Quaternion SetRotationFromAxisRadsRightCS(
            Transform target, RobotType robotType, Vector3 rads, Quaternion? startRot = null)
        {
            // Universal axis-angle vectors are negated before conversion, which reverses the
            // direction of rotation about the same axis.
            if (robotType == RobotType.Universal)
            {
                rads *= -1;
            }

            Matrix4x4 tcpLocationRotationChange = MathUtils.Convert_Matrix_RightToLeft(
                MathUtils.AxisRadsToMatrix4x4(rads) * MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.identity));

            return SetRotationFromQuaternionLeftCS(target, tcpLocationRotationChange.rotation, startRot);
        }

        public static void SetToolLengthTranslation(Transform target, RobotType robotType,
                                                    float toolLength, bool resetPos = false)
        {
            // resetPos clears both position and rotation, so the tool offset is then taken along
            // the parent's axes.
            if (resetPos)
            {
                target.localPosition = Vector3.zero;
                target.localRotation = Quaternion.identity;
            }

            // Panasonic tools extend along local +Z. All other robot types extend along local -Y.
            // Translate defaults to Space.Self, so the offset follows the current rotation, and
            // the rotation must be set before this call.
            if (robotType == RobotType.Panasonic)
            {
                target.Translate(0, 0, toolLength);
            }
            else
            {
                target.Translate(0, -toolLength, 0);
            }
        }

        public static Matrix4x4 SetToolLengthTranslation(Matrix4x4 tcpLocation,
                                                         RobotType robotType,
                                                         float toolLength,
                                                         bool resetPos = false)
        {
            // A temporary GameObject is used so the Transform.Translate logic can be reused on a
            // matrix. It is destroyed immediately, so no object is left in the scene.
            Matrix4x4 matrix = Matrix4x4.identity;
            GameObject gameObject = new GameObject();
            gameObject.transform.SetTransformFromWorldMatrix(tcpLocation, true);
            SetToolLengthTranslation(gameObject.transform, robotType, toolLength, resetPos);
            matrix = gameObject.transform.localToWorldMatrix;
            UnityEngine.Object.DestroyImmediate(gameObject);
            return matrix;
        }

        public static void SetTCPGameObjectPosition(Transform target, RobotType robotType, 
                                                    Vector3 position, float toolLength = 0)
        {
            if (!target) return;

            // Epson adds the position to the current one and skips the tool length step here. Its
            // tool offset is applied earlier by the callers, with resetPos, before the rotation.
            // Other robots overwrite the position and then offset along the rotated tool axis.
            if (robotType == RobotType.Epson)
            {
                target.localPosition += GetRobotTemplatedTranslation_RCS(robotType, position, true);
            }
            else
            {
                target.localPosition = GetRobotTemplatedTranslation_RCS(robotType, position, true);
                SetToolLengthTranslation(target, robotType, toolLength);
            }
        }

        /// <summary>
        /// Set TCP GameObject position and rotation from calibration data with respect to robot type
        /// </summary>
        public static void SetTCPGameObjectTransformFromCalibrationData(
            Transform target, CalibrationData calibrationData, RobotType robotType, float toolLength = 0)
        {
            ToolFrameOutputFormat orderType = GetRotationOrderByRobotType(robotType);
            float[] calibrationRotation = calibrationData.Rotation;

            // For Epson, the position and rotation are reset and the tool offset is applied before
            // the rotation. The position is then added in SetTCPGameObjectPosition and does not
            // replace that offset.
            if (robotType == RobotType.Epson)
            {
                SetToolLengthTranslation(target, robotType, toolLength, true);
            }

            // Quaternion components are read in x, y, z, w order, and at least 4 values are
            // needed. If there are too few, this falls through to the Euler branch.
            if (orderType == ToolFrameOutputFormat.Quaternion && calibrationRotation.Length > 3)
            {
                SetRotationFromQuaternionRightCS(target, new Quaternion(
                    calibrationRotation[0],
                    calibrationRotation[1],
                    calibrationRotation[2],
                    calibrationRotation[3]));
            }
            else if (orderType == ToolFrameOutputFormat.AxisAngleRad && calibrationRotation.Length > 2)
            {
                SetRotationFromAxisRadsRightCS(target, robotType, new Vector3(
                    calibrationRotation[0],
                    calibrationRotation[1],
                    calibrationRotation[2]));
            }
            else
            {
                // The fallback reads indices 0 to 2 directly, so a rotation array shorter than 3
                // throws here.
                SetRotationWithOrderRightCS(target, robotType, new Vector3(
                    calibrationRotation[0],
                    calibrationRotation[1],
                    calibrationRotation[2]));
            }

            // The calibration position is converted to left-handed before the call, because
            // SetTCPGameObjectPosition expects left-handed input and converts back.
            SetTCPGameObjectPosition(target, robotType, calibrationData.Position.ConvertPositionRH2LH(), toolLength);
        }

        /// <summary>
        /// Set TCP GameObject position and rotation from end effector with respect to end effector calibration data and robot type
        /// </summary>
        public static void SetTCPGameObjectTransform(Transform target, EndEffector endEffector, RobotType robotType)
        {
            if (endEffector.IsCalibrationDataValid)
            {
                SetTCPGameObjectTransformFromCalibrationData(target, endEffector.CalibrationData, robotType, endEffector.ToolLength);
            }
            else // assigned to TCP or undefined TCP calibration
            {
                if (robotType == RobotType.Epson)
                {
                    SetToolLengthTranslation(target, robotType, endEffector.ToolLength, true);
                }
                SetRotationWithOrderLeftCS(target, robotType, endEffector.TCPConnectionPlace.Location.Rotation);
                SetTCPGameObjectPosition(target, robotType, endEffector.TCPConnectionPlace.Location.Position, endEffector.ToolLength);
            }
        }

        /// <summary>
        /// Apply robot type specific translation templates and return right CS translation
        /// </summary>
        /// <returns> right CS translation </returns>
        public static Vector3 GetRobotTemplatedTranslation_RCS(RobotType robotType, Vector3 translation, bool leftCSTranslationSource = false)
        {
            // Templates are applied in right-handed space. A left-handed source is converted there
            // and back, so the caller gets a value in the same handedness it passed in.
            Vector3 translationRCS = (leftCSTranslationSource) ? translation.ConvertPositionLH2RH() : translation;

            if (robotType == RobotType.Aubo)
            {
                translationRCS = new Vector3(-translationRCS.x, -translationRCS.y, translationRCS.z);
            }
            else if (robotType == RobotType.Manutec)
            {
                // Manutec swaps x and y with a sign change. This is a +90 degree turn about Z, and
                // GetRobotTemplatedTranslation_LCS applies the inverse turn.
                translationRCS = new Vector3(translationRCS.y, -translationRCS.x, translationRCS.z);
            }
            else if (robotType == RobotType.Panasonic)
            {
                // Panasonic maps (x, y, z) to (z, y, -x). The _LCS version maps back with (-z, y,
                // x).
                translationRCS = new Vector3(translationRCS.z, translationRCS.y, -translationRCS.x);
            }

            if (!leftCSTranslationSource) return translationRCS;
            else return translationRCS.ConvertPositionRH2LH();
        }

        /// <summary>
        /// Apply robot type specific translation templates and return left CS translation
        /// </summary>
        /// <returns> left CS translation </returns>
        public static Vector3 GetRobotTemplatedTranslation_LCS(RobotType robotType, Vector3 leftCSTranslation)
        {
            // Although both methods follow the same pattern, this is the inverse of the _RCS
            // templates. Aubo's flip is its own inverse, while the Manutec and Panasonic maps are
            // reversed.
            Vector3 translationRCS = leftCSTranslation.ConvertPositionLH2RH();

            if (robotType == RobotType.Aubo)
            {
                translationRCS = new Vector3(-translationRCS.x, -translationRCS.y, translationRCS.z);
            }
            else if (robotType == RobotType.Manutec)
            {
                translationRCS = new Vector3(-translationRCS.y, translationRCS.x, translationRCS.z);
            }
            else if (robotType == RobotType.Panasonic)
            {
                translationRCS = new Vector3(-translationRCS.z, translationRCS.y, translationRCS.x);
            }

            return translationRCS.ConvertPositionRH2LH();
        }

        // ZYZ Rotation

        /// <summary>
        /// Converts a left CS quaternion rotation to right Euler ZYZ notation 
        /// </summary>
        /// <param name="rotation">A rotaion to convert to Euler ZYZ</param>
        /// <returns>Vector3 rotation in ZYZ</returns>
        public static Vector3 RotationQuatToRightEulerZYZWithConvention(Quaternion rotation)
        {
            Matrix4x4 tcpLocationRotationChangeRH = MathUtils.Convert_Matrix_LeftToRight(
                Matrix4x4.Rotate(rotation) * MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));

            Vector3 FromMatrixRotation = MathUtils.RotationMatrixToEulerZYZ(tcpLocationRotationChangeRH);
            // The components are reversed, so the decomposition's x angle ends up in z and its z
            // angle in x, and the result is rounded.
            return MathUtils.RoundVector3(new Vector3(FromMatrixRotation.z, FromMatrixRotation.y, FromMatrixRotation.x));
        }

        // ZXZ Static Rotation

        /// <summary>
        /// Converts a left CS quaternion rotation to right Euler ZXZ Fixed notation by matrix
        /// Comau - Eulerz2 
        /// Sunli - FixedZXZ
        /// </summary>
        /// <param name="rotation">A rotaion to convert to ZXZ Fixed</param>
        /// <returns>Vector3 rotation in ZXZ Fixed</returns>
        public static Vector3 RotationQuatToRightFixedZXZWithConvention(Quaternion rotation)
        {
            Matrix4x4 tcpLocationRotationChangeRH = MathUtils.Convert_Matrix_LeftToRight(
                Matrix4x4.Rotate(rotation) * MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));

            Vector3 FromMatrixRotation = MathUtils.RotationMatrixToFixedZXZ(tcpLocationRotationChangeRH);
            return MathUtils.RoundVector3(new Vector3(FromMatrixRotation.z, FromMatrixRotation.y, FromMatrixRotation.x));
        }

        // ZXY Static Rotation

        /// <summary>
        /// Converts a left CS quaternion rotation to right Euler ZYX Fixed notation by matrix
        /// CRP
        /// </summary>
        /// <param name="rotation">A rotaion to convert to ZYX Fixed</param>
        /// <returns>Vector3 rotation in ZYX Fixed</returns>
        public static Vector3 RotationQuatToRightFixedZXYWithConvention(Quaternion rotation)
        {
            Vector3 rotationEuler = MathUtils.QuaternionToEuler(rotation);
            // The quaternion goes through an Euler round trip before the matrix step. This changes
            // the decomposition only through QuaternionToEuler and EulerToQuaternion behaviour.
            Matrix4x4 tcpLocationRotationChangeRH = MathUtils.Convert_Matrix_LeftToRight(
                Matrix4x4.Rotate(MathUtils.EulerToQuaternion(rotationEuler.x, rotationEuler.y, rotationEuler.z)) *
                    MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));

            Vector3 FromMatrixRotation = MathUtils.RotationMatrixToFixedYXZ(tcpLocationRotationChangeRH);
            // The YXZ decomposition is reordered to (z, x, -y), with a sign flip on y, to give the
            // ZXY fixed output.
            return MathUtils.RoundVector3(new Vector3(FromMatrixRotation.z, FromMatrixRotation.x, -FromMatrixRotation.y));
        }

        /// <summary>
        /// Converts a left CS quaternion rotation to right Euler YXZ notation by matrix
        /// CRP
        /// </summary>
        /// <param name="rotation">A rotaion to convert to YXZ</param>
        /// <returns>Vector3 rotation in YXZ</returns>
        public static Vector3 RotationQuatToRightEulerYXZWithConvention(Quaternion rotation)
        {
            Vector3 rotationEuler = MathUtils.QuaternionToEuler(rotation);
            Matrix4x4 tcpLocationRotationChangeRH = MathUtils.Convert_Matrix_LeftToRight(
                Matrix4x4.Rotate(MathUtils.EulerToQuaternion(rotationEuler.x, rotationEuler.y, rotationEuler.z)) *
                    MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));

            Vector3 FromMatrixRotation = MathUtils.RotationMatrixToEulerYXZ(tcpLocationRotationChangeRH);
            return MathUtils.RoundVector3(new Vector3(FromMatrixRotation.x, FromMatrixRotation.y, FromMatrixRotation.z));
        }

        // XYZ  Static Rotation

        /// <summary>
        /// Converts a left CS quaternion rotation to right Euler XYZ Fixed notation by matrix
        /// Denso
        /// </summary>
        /// <param name="rotation">A rotaion to convert to XYZ Fixed</param>
        /// <returns>Vector3 rotation in XYZ Fixed</returns>
        public static Vector3 RotationQuatToRightFixedXYZWithConvention(Quaternion rotation)
        {
            Vector3 rotationEuler = MathUtils.QuaternionToEuler(rotation);
            Matrix4x4 tcpLocationRotationChangeRH = MathUtils.Convert_Matrix_LeftToRight(
                Matrix4x4.Rotate(MathUtils.EulerToQuaternion(rotationEuler.x, rotationEuler.y, rotationEuler.z)) *
                    MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));

            Vector3 FromMatrixRotation = MathUtils.RotationMatrixToFixedXYZ(tcpLocationRotationChangeRH);
            return MathUtils.RoundVector3(new Vector3(FromMatrixRotation.x, FromMatrixRotation.y, FromMatrixRotation.z));
        }

        // ZYX Rotation

        /// <summary>
        /// Converts a left CS quaternion rotation to right Euler ZYX notation by matrix
        /// Meister - ZYX 
        /// </summary>
        /// <param name="rotation">A rotaion to convert to ZYX</param>
        /// <returns>Vector3 rotation in ZYX</returns>
        public static Vector3 RotationQuatToRightEulerZYXWithConvention(Quaternion rotation)
        {
            Vector3 rotationEuler = MathUtils.QuaternionToEuler(rotation);
            Matrix4x4 tcpLocationRotationChangeRH = MathUtils.Convert_Matrix_LeftToRight(
                Matrix4x4.Rotate(MathUtils.EulerToQuaternion(rotationEuler.x, rotationEuler.y, rotationEuler.z)) *
                    MathUtils.Convert_Matrix_RightToLeft(Matrix4x4.identity));

            Vector3 FromMatrixRotation = MathUtils.RotationMatrixToEulerZYX(tcpLocationRotationChangeRH);
            return MathUtils.RoundVector3(new Vector3(FromMatrixRotation.x, FromMatrixRotation.y, FromMatrixRotation.z));
        }

        /// <summary>
        /// Sets the end effector TCP location rotation in left CS coordinates by robotType rotation model
        /// </summary>
        /// <param name="endEffector">The end effector to adjust the rotation</param>
        /// <param name="robotType">The robot to set for</param>
        /// <param name="rotation">The left CS rotation to apply</param>
        public static void SetTCPRotationWithRotationOrderLCS(EndEffector endEffector, RobotType robotType, Quaternion rotation)
        {
            GameObject go = new GameObject();
            SetRotationWithOrderLeftCS(go.transform, robotType, rotation);
            // The world rotation is stored. Because the new GameObject has no parent, this equals
            // the localRotation set above.
            endEffector.TCPConnectionPlace.Location.Rotation = go.transform.rotation;
            UnityEngine.GameObject.DestroyImmediate(go);
        }

        /// <summary>
        /// Sets the end effector TCP location position and rotation in world left CS coordinates by robotType rotation model
        /// </summary>
        /// <param name="endEffector">The end effector to adjust the rotation</param>
        /// <param name="robotType">The robot to set for</param>
        /// <param name="tcpMatrixLCS">The left CS TCP location to apply</param>
        public static void SetTCPMatrixWithRotationOrderLCS(EndEffector endEffector, RobotType robotType, Matrix4x4 tcpMatrixLCS)
        {
            GameObject go = new GameObject();

            // Position goes first with tool length 0, so no tool offset is written into the stored
            // location. The rotation is set afterwards, and SetRotationWithOrderLeftCS does not
            // move the position.
            SetTCPGameObjectPosition(go.transform, robotType, tcpMatrixLCS.ExtractTranslationFromMatrix(), 0);
            SetRotationWithOrderLeftCS(go.transform, robotType, tcpMatrixLCS.ExtractRotationFromMatrix());

            endEffector.TCPConnectionPlace.Location.Rotation = go.transform.rotation;
            // The world position is stored. With no parent and no tool offset, this is the
            // templated translation.
            endEffector.TCPConnectionPlace.Location.Position = go.transform.position;

            UnityEngine.GameObject.DestroyImmediate(go);
        }
    }
}
