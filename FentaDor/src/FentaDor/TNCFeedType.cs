/*
 * Feed kinds for INCT_CLData feed calls; ffRapid is 1, and later values are single bits from 2 to
 * 0x100.
 */
using System.Runtime.InteropServices;

namespace FentaDor
{
    public enum TNCFeedType
    {
        ffWorking = 0,
        ffRapid = 1,
        ffFirst = 2,
        ffEngage = 4,
        ffRetract = 8,
        ffPlunge = 0x10,
        ffFinish = 0x20,
        ffNext = 0x40,
        ffReturn = 0x80,
        ffApproach = 0x100
    }
}
