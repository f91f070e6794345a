using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// Identity comes from the type library; underlying values must stay 0 and 1.
    /// </summary>
    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCGotoMode")]
    public enum TNCGotoMode
    {
        gtmTooltip,
        gtmPhysic
    }
}
