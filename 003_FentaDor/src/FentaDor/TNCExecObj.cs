using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// TypeIdentifier ties this enum to the interpreter's type library, so values must match it
    /// exactly.
    /// </summary>
    [TypeIdentifier("80aeba1b-43b5-41a9-beb7-eae847599e9f", "FentaDor.TNCExecObj")]
    public enum TNCExecObj
    {
        exReg,
        exObj,
        exProc
    }
}
