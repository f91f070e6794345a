/*
 * Represents a snappable line segment in an image's local space and measures how close a screen
 * click is to it. Points are mapped to world space with imageWCS, then to screen pixels with the
 * camera matrix and pixel rect. GetDistanceToVisualObject scores the line itself for picking.
 * GetDistanceToNearSnapPoint picks the closest of its start, end and midpoint as the snap target.
 */
using Assets.Scripts.Common.Utils;
using UnityEngine;

namespace Assets.Scripts.Model.SnapObjects
{
    public class SnapLine : ISnapObject
    {
        public SnapLine(Vector3 start, Vector3 end, Vector3 normal)
        {
            Start = start;
            End = end;
            Normal = normal;
            // Gives the midpoint: from (0,0,0) to (4,0,0), the direction (1,0,0) times half the
            // length, 2, gives (2,0,0). When Start equals End the normalized direction is zero, so
            // Center equals Start.
            Center = Start + ((End - Start).normalized *
                              (Vector3.Distance(Start, End) / 2));
        }

        public Vector3 Start { get; private set; } = Vector3.zero;

        public Vector3 End { get; private set; } = Vector3.zero;

        public Vector3 Center { get; private set; } = Vector3.zero;

        public Vector3 Normal { get; private set; } = Vector3.zero;
        
        public Vector3 GetCenterNormal()
        {
            return Normal;
        }

        public ISnapObject Clone()
        {
            return new SnapLine(Start, End, Normal);
        }

        public float GetDistanceToVisualObject(Matrix4x4 imageWCS, Matrix4x4 cameraWorldToClip, Rect cameraPixelRect, 
            Vector3 screenPoint, bool simplifySearchMethod = true)
        {
            // The simplified path measures only to the projected midpoint, so a click near one end
            // of a long line scores as far away.
            if (simplifySearchMethod)
            {
                // получает позицию в мировых координатах
                Vector3 snapLinePosWcs = MathUtils.GetPointPositionInWorld(imageWCS, Center);
                //получает положение центра в экранных координатах
                Vector3 snapLinePosWcsCS = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect,
                    snapLinePosWcs);
                // Depth is dropped so that the distance compares only screen x and y.
                snapLinePosWcsCS.z = 0;

                //получает растояние от нажатия до центра SnapLine
                float res = Vector3.Distance(snapLinePosWcsCS, screenPoint);
                
                return res;
            }

            // получает положение начала в мировых координатах
            Vector3 aWcs = MathUtils.GetPointPositionInWorld(imageWCS, Start);
            
            // получает положение начала в экранных координатах
            Vector3 fixedAcs = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, aWcs);

            // получает позицию конца в мировых координатах
            Vector3 bWcs = MathUtils.GetPointPositionInWorld(imageWCS, End);
            
            // получает позицию конца в экранных координатах
            Vector3 fixedBcs = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, bWcs);
            
            // получает точку на линии (ближайшую к точке нажатия)
            Vector3 cFCs = Vector3.Project(screenPoint - fixedAcs, fixedAcs - fixedBcs) +
                           fixedAcs;
            
            // получает расстояние до точки
            float dist = Vector3.Distance(cFCs, screenPoint);
            
            // проверяет на то находится ли найденная точка между началом и концом линии для выявления погрешностей
            if(!MathUtils.IsCBetweenAB(fixedAcs, fixedBcs, cFCs)) 
                dist = float.MaxValue;
                
            // dist is the perpendicular screen distance from the click to the line through the
            // projected ends, or float.MaxValue when the foot of that perpendicular lies outside
            // the segment.
            return dist;
        }

        public float GetDistanceToNearSnapPoint(Matrix4x4 imageWCS, Matrix4x4 cameraWorldToClip, Rect cameraPixelRect, 
            Vector3 screenPoint, out Vector3 snapPointPosWCS, out Vector3 snapObjectNormal)
        {
            // Starting from float.MaxValue lets the first finite distance win; the normal passed
            // out is the stored one in every case.
            float pointDistance = float.MaxValue; snapPointPosWCS = Vector3.zero; snapObjectNormal = Normal;
            
            Vector3 aWcs = MathUtils.GetPointPositionInWorld(imageWCS, Start);
            Vector3 bWcs = MathUtils.GetPointPositionInWorld(imageWCS, End);
            Vector3 cWcs = MathUtils.GetPointPositionInWorld(imageWCS, Center);
            
            Vector3 aCs = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, aWcs);
            Vector3 bCs = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, bWcs);
            Vector3 cCs = MathUtils.GetPointPositionInScreen(cameraWorldToClip, cameraPixelRect, cWcs);

            float disA = Vector3.Distance(aCs, screenPoint);
            float disB = Vector3.Distance(bCs, screenPoint);
            float disC = Vector3.Distance(cCs, screenPoint);

            // Strict comparisons break ties in the order start, end, centre, so a click 5 px from
            // both start and end snaps to start. The output position is the world point, not the
            // screen one.
            if (disA < pointDistance)
            {
                pointDistance = disA;
                snapPointPosWCS = aWcs;
            }

            if (disB < pointDistance)
            {
                pointDistance = disB;
                snapPointPosWCS = bWcs;
            }

            if (disC < pointDistance)
            {
                pointDistance = disC;
                snapPointPosWCS = cWcs;
            }
            
            return pointDistance;
        }
    }
}
