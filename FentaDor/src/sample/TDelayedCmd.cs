/*
 * Declares a one-member command enum and a delegate that takes an INCT_BaseReg.
 */
using FentaDor;

namespace sample
{
    public enum TDelayedCmd
    {
        dcCmdMove
    }
    public delegate void Command(INCT_BaseReg BR);
}
