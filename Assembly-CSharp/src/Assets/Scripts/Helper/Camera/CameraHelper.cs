/*
 * Static camera helpers: one converts an on-screen line width into world units, and one tests
 * whether a camera's Euler rotation sits near right angles, so that its view runs along a
 * coordinate axis. The orientation check calls the shared angle test on each rotation component.
 */
using Assets.Scripts.Model.MachineScheme;
using UnityEngine;

namespace Assets.Scripts.Helper.Camera
{
    class CameraHelper
    {
        /// <summary>
        /// Projects two screen points screenLineWidth pixels apart on the bottom row, at depth 0,
        /// into the world and returns the distance between them. The result stays 0 when there is
        /// no main camera.
        /// </summary>
        public static float GetLineWidthInWorld(float screenLineWidth)
        {
            float width = 0;
            if (UnityEngine.Camera.main)
            {
                Vector3 a = new Vector3(0, 0, 0);
                Vector3 b = new Vector3(0 + screenLineWidth, 0, 0);
                var wa = UnityEngine.Camera.main.ScreenToWorldPoint(a);
                var wb = UnityEngine.Camera.main.ScreenToWorldPoint(b);
                width = Vector3.Distance(wa, wb);
            }
            return width;
        }

        /// <summary>
        /// Определяет перпендикулярна ли ось OZ, толерантность задает допустимое отклонение угла в градусах
        /// </summary>
        public static bool IsStandartAngle(float angle, float tolerance)
        {
            // Bands are checked around 0, 90, 180, 270 and 360 degrees. The first and last bands
            // are one-sided because Unity Euler angles fall in 0..360, so 359 with tolerance 2
            // matches through the 360 band. Example: angle 92 with tolerance 5 lies in 85..95 and
            // returns true.
            float step = 0f;
            if (angle <= step + tolerance)
            {
                return true;
            }
            step = 90f;
            if (angle <= step + tolerance && angle >= step - tolerance)
            {
                return true;
            }
            step = 180f;
            if (angle <= step + tolerance && angle >= step - tolerance)
            {
                return true;
            }
            step = 270f;
            if (angle <= step + tolerance && angle >= step - tolerance)
            {
                return true;
            }
            step = 360f;
            if (angle >= step - tolerance)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Определяет параллельно ли направлению оси обзора камеры ось OZ
        /// </summary>
        public static bool IsCameraOrientedAlongAnyAxis(UnityEngine.Camera camera, float tolerance)
        {
            if (camera)
            {
                var camRot = camera.transform.rotation.eulerAngles;
                // Returns true when at least two of the three Euler components lie near a multiple
                // of 90 degrees; a single aligned component is not enough.
                if (CameraHelper.IsStandartAngle(camRot.x, tolerance))
                {
                    if (CameraHelper.IsStandartAngle(camRot.y, tolerance))
                    {
                        return true;
                    }
                    else if (CameraHelper.IsStandartAngle(camRot.z, tolerance))
                    {
                        return true;
                    }
                }
                else if (CameraHelper.IsStandartAngle(camRot.y, tolerance) && CameraHelper.IsStandartAngle(camRot.z, tolerance))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
