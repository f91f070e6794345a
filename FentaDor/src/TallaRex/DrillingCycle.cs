using System;
using System.Runtime.InteropServices;
using FentaDor;

namespace TallaRex
{
    public enum TNCDrillingCycleType
    {
        dctSimple,
        dctWithShift
    }

    /// <summary>
    /// The parameter a drilling cycle former takes next; 0 when it takes none.
    /// </summary>
    public enum _TNC_CYCLE_FREE_PARAMS_
    {
        fpClearPlaneLevel = 1,
        fpFinalLevel = 2,
        fpDwellingTimeChip = 4,
        fpDwellingTimeLevel = 8,
        fpExtractSpeed = 0x10
    }

    /// <summary>
    /// Machine axis indexes of X, Y and Z, as the equipment reports them.
    /// </summary>
    public struct TNCDCAxisIndexes
    {
        public int X;
        public int Y;
        public int Z;
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("9B3E6F21-4D7A-4E55-8C0B-2A6D1F9E4C37")]
    public interface INCT_TNC_DrillingCycle
    {
        _TNC_CYCLE_FREE_PARAMS_ FreeParams { get; }
        double ClearPlaneLevel { get; [param: In] set; }
        double FinalLevel { get; [param: In] set; }
        double DwellingTimeChip { get; [param: In] set; }
        double DwellingTimeLevel { get; [param: In] set; }
        double ExtractSpeed { get; [param: In] set; }
        TNCPlaneType PlaneType { get; }
    }
}
