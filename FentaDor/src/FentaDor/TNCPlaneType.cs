/*
 * Plane selector for INCT_CLData.SetCurrentPlane, where ptNone is 0.
 */
using System.Runtime.InteropServices;

namespace FentaDor
{
    public enum TNCPlaneType
    {
        ptNone = 0,
        ptXY = 1,
        ptYZ = 2,
        ptZX = 3
    }
}
