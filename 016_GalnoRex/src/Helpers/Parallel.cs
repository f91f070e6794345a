using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GalnoRex.Helpers
{
    public static class Parallel
    {
        /// <summary>
        /// Runs the action for each item on the thread pool and blocks until all have signalled.
        /// </summary>
        public static void ForEach<T>(IEnumerable<T> enumerable, Action<T> action)
        {
            // The sequence is enumerated twice, once to count and once to queue, so both passes
            // must yield the same items.
            using (var cd = new Countdown(enumerable.Count()))
            {
                foreach (var item in enumerable)
                {
                    var captured = item;
                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        // If the action throws, Signal is never reached and Wait blocks.
                        action(captured);
                        cd.Signal();
                    });
                }
                cd.Wait();
            }
        }
    }
}
