/*
 * Lets threads block in Wait until Signal has been called as many times as the constructor's
 * count; a count of zero or less starts the event already set.
 */
using System;
using System.Threading;

namespace GalnoRex.Helpers
{
    public class Countdown : IDisposable
    {
        private readonly ManualResetEvent done;
        private volatile int current;

        public Countdown(int total)
        {
            current = total;
            done = new ManualResetEvent(total <= 0);
        }

        public void Signal()
        {
            lock (done)
            {
                // The lock keeps the decrement and Set together, and signals after zero are
                // ignored.
                if (current > 0 && --current == 0) done.Set();
            }
        }

        public void Wait()
        {
            done.WaitOne();
        }

        public void Dispose()
        {
            done.Dispose();
        }
    }
}
