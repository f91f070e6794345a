using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// Numbering starts at 1, so default(TNCPlaneType) is not a valid plane.
    /// </summary>
    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCPlaneType")]
    public enum TNCPlaneType
    {
        ptXY = 1,
        ptYZ = 2,
        ptZX = 3
    }
}
