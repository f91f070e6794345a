/*
 * Runs the core application with the command-line arguments and logs any exception it throws. It
 * then forces a collection with finalizers and exits with code 0 whatever the outcome.
 */
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCLDataInterface;
using PritaRex.STInpCoreUI;
using System.Runtime.CompilerServices;

namespace PritaRex.InpCore
{
    internal class Program
    {
        /// <summary>
        /// Not inlined, so the application object is unreachable once this frame returns, before
        /// Main runs the collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ExecuteAndUnload(string[] args)
        {
            InpCoreApplication app = new InpCoreApplication();
            try
            {
                app.Run(args);
                app = null!;
            }
            catch (Exception e)
            {
                InpLog.Exception(e);
            }
        }

        static void Main(string[] args)
        {
            ExecuteAndUnload(args);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Environment.Exit(0);
        }
    }
}
