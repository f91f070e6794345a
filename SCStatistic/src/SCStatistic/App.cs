using SCStatistic.Controller.Log;
using System;

namespace SCStatistic
{
    /// <summary>
    /// The error guard that HttpClientUpload calls, as the programs of this family hold it on
    /// their App class; this library has no Application, so it is a plain static helper.
    /// </summary>
    public static class App
    {
        public delegate void Proc();

        /// <summary>
        /// Runs proc and logs any exception with the method name instead of letting it propagate.
        /// </summary>
        public static void ExceptError(Proc proc)
        {
            try
            {
                proc();
            }
            catch (Exception e)
            {
                Logger.Log(e.Message + " caused by" + proc.Method.Name, LogMessageLevel.Info);
            }
        }
    }
}
