/*
 * Type of INCT_Register.Point, with implicit values 0 to 3.
 */
using System.Runtime.InteropServices;

namespace FentaDor
{
    public enum TNCPoint
    {
        pntNoPoint,
        pntPoint,
        pntAlwaysPoint,
        pntOnlyPointIfRealFraction
    }
}
