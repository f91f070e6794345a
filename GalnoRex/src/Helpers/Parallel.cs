/*
 * Runs an action on thread-pool threads for each item of a sequence and blocks the caller until
 * every item has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GalnoRex.Helpers
{
    public static class Parallel
    {
        public static void ForEach<T>(IEnumerable<T> enumerable, Action<T> action)
        {
            Exception error = null;
            // Count() walks the sequence once before the loop walks it again. An empty sequence
            // starts the countdown at zero, so Wait returns at once.
            using (var cd = new Countdown(enumerable.Count()))
            {
                foreach (var item in enumerable)
                {
                    var captured = item;
                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        // If the action throws, the first exception is kept and rethrown after Wait.
                        try
                        {
                            action(captured);
                        }
                        catch (Exception ex)
                        {
                            Interlocked.CompareExchange(ref error, ex, null);
                        }
                        finally
                        {
                            // Signalling in finally counts down even when the action throws;
                            // without it Wait would never return.
                            cd.Signal();
                        }
                    });
                }
                cd.Wait();
                if (error != null)
                    throw error;
            }
        }
    }
}
