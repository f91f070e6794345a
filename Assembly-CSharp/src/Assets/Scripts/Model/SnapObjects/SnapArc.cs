/*
 * Describes an arc for snapping by center, plane normal, radius and end points. Both distance
 * methods project only the center through imageWCS and the camera matrices to screen pixels and
 * measure from the cursor, so the center is the only snap point offered. GenerateArcSegments
 * samples points along the arc.
 */
using Assets.Scripts.Common.Utils;
using UnityEngine;

namespace Assets.Scripts.Model.SnapObjects
{
    public class SnapArc : ISnapObject
    {
        public Vector3 Center { get; private set; } = Vector3.zero;

        public Vector3 Normal { get; private set; } = Vector3.zero;

        public float Radius { get; private set; }

        public Vector3 Start { get; private set; } = Vector3.zero;

        public Vector3 End { get; private set; } = Vector3.zero;

        public SnapArc(Vector3 center, Vector3 normal, float radius, Vector3 start, Vector3 end)
        {
            Center = center;
            Normal = normal;
            Radius = radius;
            Start = start;
            End = end;
        }

        public Vector3 GetCenterNormal()
        {
            return Normal;
        }

        /// <summary>
        /// Copies the five values into a new arc; all are value types, so the clone shares no state
        /// with this one.
        /// </summary>
        public ISnapObject Clone()
        {
            SnapArc surface = new SnapArc(Center, Normal, Radius, Start, End);
            return surface;
        }

        public float GetDistanceToVisualObject(Matrix4x4 imageWCS,
            Matrix4x4 cameraWorldToClip, Rect cameraPixelRect, Vector3 screenPoint,
            bool simplifySearchMethod = true)
        {
            // Both branches do the same work, so simplifySearchMethod does not change the result.
            // Zeroing z leaves only screen x and y in the distance.
            if (simplifySearchMethod)
            {
                var pointPositionInWorld = MathUtils.GetPointPositionInWorld(
                    imageWCS, Center);

                var pointPositionInScreen = MathUtils.GetPointPositionInScreen(
                    cameraWorldToClip,
                    cameraPixelRect,
                    pointPositionInWorld);

                pointPositionInScreen.z = 0;

                return Vector3.Distance(pointPositionInScreen, screenPoint);
            }

            var pointPositionInWorld1 = MathUtils.GetPointPositionInWorld(imageWCS, Center);

            var pointPositionInScreen1 = MathUtils.GetPointPositionInScreen(
                cameraWorldToClip,
                cameraPixelRect,
                pointPositionInWorld1);

            pointPositionInScreen1.z = 0;
            return Vector3.Distance(pointPositionInScreen1, screenPoint);
        }

        public float GetDistanceToNearSnapPoint(Matrix4x4 imageWCS,
            Matrix4x4 cameraWorldToClip, Rect cameraPixelRect, Vector3 screenPoint,
            out Vector3 snapPointPosWCS, out Vector3 snapObjectNormal)
        {
            float distance = float.MaxValue;
            snapPointPosWCS = Vector3.zero;
            // The normal is returned as stored, not transformed by imageWCS. The snap point is the
            // center in world coordinates, and z is kept in this distance.
            snapObjectNormal = Normal;

            var pointPositionInWorld = MathUtils.GetPointPositionInWorld(imageWCS, Center);
            var pointPositionInScreen = MathUtils.GetPointPositionInScreen(
                cameraWorldToClip,
                cameraPixelRect,
                pointPositionInWorld);

            float d = Vector3.Distance(pointPositionInScreen, screenPoint);
            if (d < distance)
            {
                distance = d;
                snapPointPosWCS = pointPositionInWorld;
            }

            return distance;
        }

        /// <summary>
        /// Метод разбивает дугу на сегменты.
        /// </summary>
        /// <param name="segmentsCount">Количество сегментов.</param>
        /// <returns>Возвращает список точек.</returns>
        public Vector3[] GenerateArcSegments(int segmentsCount = 20)
        {
            Vector3[] result = new Vector3[segmentsCount + 1];
            // The radius l and the unit direction that gets rotated about Normal both come from
            // Start, not from Radius.
            Vector3 cp = this.Start - this.Center;
            float l = cp.magnitude;
            cp.Normalize();

            // Start within 0.01 of End means a full circle of 2π; otherwise the sweep is π, a half
            // circle, whatever End is.
            float full = MathUtils.V3Equal(this.Start, this.End, 0.01f) ? 2 * Mathf.PI : Mathf.PI;

            result[0] = this.Start;
            for (float i = 1; i <= segmentsCount; ++i)
            {
                // Quaternion.AngleAxis takes degrees: with 20 segments and a half circle each step
                // is 9°, so i = 10 gives 90°.
                float angle = full * i * (1f / segmentsCount) * Mathf.Rad2Deg;
                Vector3 v = this.Center + l * (Quaternion.AngleAxis(angle, this.Normal) * cp);
                // Once a sample lands within 0.01 of End, the array is cut to i + 1 entries and
                // ends exactly at End. Otherwise all segmentsCount + 1 points are kept, and a
                // segmentsCount of 0 returns only Start.
                if (MathUtils.V3Equal(v, this.End, 0.01f))
                {
                    System.Array.Resize(ref result, (int)i + 1);
                    result[(int)i] = this.End;
                    break;
                }

                result[(int)i] = v;
            }

            return result;
        }
    }
}
