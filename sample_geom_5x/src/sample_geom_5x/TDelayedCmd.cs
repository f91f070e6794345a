using FentaDor;

namespace sample_geom_5x
{
    /// <summary>
    /// Commands queued to run after all words of a block; the value rides in the exec param.
    /// </summary>
    public enum TDelayedCmd
    {
        dcCmdMove
    }

    /// <summary>
    /// Register handler; takes the register as its only input.
    /// </summary>
    public delegate void Command(INCT_BaseReg BR);
}
