/*
 * Represents a single snappable point in an image's local space. Both distance methods map
 * Position to world space with imageWCS, then to screen pixels, and measure the pixel distance to
 * the click with depth zeroed. GetDistanceToNearSnapPoint also passes out the world position and
 * the normal.
 */
using Assets.Scripts.Common.Utils;
using UnityEngine;

namespace Assets.Scripts.Model.SnapObjects
{
    public class SnapPoint : ISnapObject
    {
        public SnapPoint(Vector3 position, Vector3 normal)
        {
            Position = position;
            Normal = normal;
        }
        
        public Vector3 Position { get; private set; } = Vector3.zero;

        public Vector3 Normal { get; private set; } = Vector3.zero;

        public Vector3 GetCenterNormal()
        {
            return Normal;
        }

        /// <summary>
        /// Builds a new point from the same position and normal; Vector3 is a struct, so the copy
        /// shares no state with this one.
        /// </summary>
        public ISnapObject Clone()
        {
            return new SnapPoint(Position, Normal);
        }

        public float GetDistanceToVisualObject(Matrix4x4 imageWCS, Matrix4x4 cameraWorldToClip, Rect cameraPixelRect, 
            Vector3 screenPoint, bool simplifySearchMethod = true)
        {
            Vector3 pointPosWcs = MathUtils.GetPointPositionInWorld(imageWCS, Position);

            Vector3 pointPosWcsCS = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, pointPosWcs);
            pointPosWcsCS.z = 0;

            float res = Vector3.Distance(pointPosWcsCS, screenPoint);
            
            return res;
        }

        public float GetDistanceToNearSnapPoint(Matrix4x4 imageWCS, Matrix4x4 cameraWorldToClip, Rect cameraPixelRect, 
            Vector3 screenPoint, out Vector3 snapPointPosWCS, out Vector3 snapObjectNormal)
        {
            snapPointPosWCS = MathUtils.GetPointPositionInWorld(imageWCS, Position);
            // The normal is passed out as stored and is not transformed by imageWCS.
            snapObjectNormal = Normal;
            
            Vector3 posCS = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, snapPointPosWCS);
            posCS.z = 0;

            return Vector3.Distance(posCS, screenPoint);
        }
    }
}
