/*
 * Lists the core's run states with fixed integer values, and the three stages a progress report
 * can name.
 */
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
    public enum InpCoreState : int
    {
        Initializing = 0,
        Finalizing = 1,
        Idle = 2,
        IntermediateIdle = 3,
        Running = 4,
        Terminated = 5
    }

    internal enum TProgressStage : int
    {
        StartProject,
        Translation,
        FinishProject
    }
}
