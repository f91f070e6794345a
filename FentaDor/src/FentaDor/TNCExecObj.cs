using System.Runtime.InteropServices;

namespace FentaDor
{
    /// <summary>
    /// Values are fixed by the interpreter's type library, so they must match it
    /// exactly.
    /// </summary>
    public enum TNCExecObj
    {
        exReg,
        exObj,
        exProc
    }
}
