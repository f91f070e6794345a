using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// Values 0 to 2 are fixed by the type library; keep their order.
    /// </summary>
    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCSign")]
    public enum TNCSign
    {
        sgnNoSign,
        sgnMinus,
        sgnPlusAndMinus
    }
}
