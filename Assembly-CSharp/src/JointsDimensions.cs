/*
 * Provides shared helpers for joint dimension overlays: static functions that flatten a position
 * or replace one of its coordinates, show and hide of the host object, and wrappers that write
 * points into LineRenderers. ChangeDistanceSecondJoint moves a second joint along one axis
 * relative to a first joint and then raises OnJointTranformEdited with the moved joint. The
 * drawing wrappers catch and log any exception, so a broken line object does not stop the caller's
 * sequence of redraws.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using MLogger = Assets.Scripts.Controller.Common.MLogger;

public class JointsDimensions : MonoBehaviour
    {
        /// <summary>
        /// Keeps x and z and sets y to 0, e.g. (3, 5, 7) becomes (3, 0, 7).
        /// </summary>
        public static Vector3 V3_YX(Vector3 joint)
        {
            return new Vector3(joint.x, 0, joint.z);
        }

        /// <summary>
        /// Unlike V3_YX this keeps y and replaces only x, e.g. (3, 5, 7) with x = 1 gives (1, 5,
        /// 7).
        /// </summary>
        public static Vector3 V3_YX_NewX(Vector3 joint, float x)
        {
            return new Vector3(x, joint.y, joint.z);
        }

        public static Vector3 V3_YX_NewY(Vector3 joint, float y)
        {
            return new Vector3(joint.x, y, joint.z);
        }

        /// <summary>
        /// Flattens onto the x = 0 plane, e.g. (3, 5, 7) becomes (0, 5, 7); the two variants below
        /// also replace y or z.
        /// </summary>
        public static Vector3 V3_YZ(Vector3 joint)
        {
            return new Vector3(0, joint.y, joint.z);
        }

        public static Vector3 V3_YZ_NewY(Vector3 joint, float y)
        {
            return V3_YZ(new Vector3(0, y, joint.z));
        }

        public static Vector3 V3_YZ_NewZ(Vector3 joint, float z)
        {
            return V3_YZ(new Vector3(0, joint.y, z));
        }

        public event UnityAction<GameObject> OnJointTranformEdited;


        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }


        /// <summary>
        /// Only the chosen axis of joint2 changes, and it becomes joint1's coordinate plus
        /// distanceDelta; e.g. joint1.y = 100 and distanceDelta = 250 on SnapAxis.Y put joint2 at y
        /// = 350. For any axis other than X, Y or Z, joint2 stays put but the event still fires.
        /// </summary>
        public void ChangeDistanceSecondJoint(GameObject joint1, GameObject joint2, float distanceDelta, SnapAxis type)
        {
            var j2 = joint2.transform.position;
            switch (type)
            {
                case SnapAxis.X:
                    joint2.transform.position = new Vector3(
                        joint1.transform.position.x + distanceDelta * Math.Sign(j2.x > 0 ? j2.x : 1),
                        joint2.transform.position.y,
                        joint2.transform.position.z);
                    break;
                case SnapAxis.Y:
                    joint2.transform.position = new Vector3(
                        joint2.transform.position.x,
                        joint1.transform.position.y + distanceDelta * Math.Sign(j2.y > 0 ? j2.y : 1),
                        joint2.transform.position.z);
                    break;
                case SnapAxis.Z:
                    joint2.transform.position = new Vector3(
                        joint2.transform.position.x,
                        joint2.transform.position.y,
                        joint1.transform.position.z + distanceDelta * Math.Sign(j2.z > 0 ? j2.z : 1));
                    break;
            }

            OnJointTranformEdited?.Invoke(joint2);
        }

        /// <summary>
        /// The base version only logs on a null joint or index -1 and otherwise does nothing;
        /// Robot6AxesJointsDimensions replaces it with index-based storage.
        /// </summary>
        public virtual void AssignJoint(GameObject joint, int idx)
        {
            if (joint is null || idx == -1)
            {
                MLogger.Log($"{name} [AssignJoint] Assign error");

                return;
            }
        }


        /// <summary>
        /// Forces exactly two points; any exception, such as a missing LineRenderer, is logged and
        /// not rethrown.
        /// </summary>
        public void RedrawSolidLine(GameObject lineGO, Vector3 posStart, Vector3 posEnd)
        {
            try
            {
                var line = lineGO.GetComponent<LineRenderer>();

                line.positionCount = 2;
                line.SetPosition(0, posStart);
                line.SetPosition(1, posEnd);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
        }

        /// <summary>
        /// After the main segment, the child named AdditionalLine is drawn from posEnd to jointPos.
        /// If that child is missing, the main segment is already updated when the error is logged.
        /// </summary>
        public void RedrawSolidLineConnectToJoint(GameObject lineGO, Vector3 posStart, Vector3 posEnd, Vector3 jointPos)
        {
            try
            {
                var line = lineGO.GetComponent<LineRenderer>();

                line.positionCount = 2;
                line.SetPosition(0, posStart);
                line.SetPosition(1, posEnd);

                LineRenderer additionalLine = lineGO.transform.Find("AdditionalLine").GetComponent<LineRenderer>();
                additionalLine.positionCount = 2;
                additionalLine.SetPosition(0, posEnd);
                additionalLine.SetPosition(1, jointPos);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
        }

        /// <summary>
        /// The point count follows the array, so an empty array leaves the renderer with no points.
        /// </summary>
        public void RedrawSolidLine(GameObject lineGO, Vector3[] positions)
        {
            try
            {
                var line = lineGO.GetComponent<LineRenderer>();

                line.positionCount = positions.Length;

                for (var i = 0; i < positions.Length; i++) line.SetPosition(i, positions[i]);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
        }
    }
