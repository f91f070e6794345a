/*
 * Mode argument for INCT_CLData.OpenMultiMotion, with implicit values 0 and 1.
 */
using System.Runtime.InteropServices;

namespace FentaDor
{
    public enum TNCGotoMode
    {
        gtmTooltip,
        gtmPhysic
    }
}
