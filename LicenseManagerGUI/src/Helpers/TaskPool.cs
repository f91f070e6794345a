using System;
using System.Threading;
using System.Threading.Tasks;

namespace LicenseManagerGUI.Helpers
{
    /// <summary>
    /// Runs at most maxCount of the added tasks at once; Add's task completes when the added one
    /// has run.
    /// </summary>
    public class TaskPool
    {
        private readonly SemaphoreSlim slots;

        public TaskPool(int maxCount)
        {
            slots = new SemaphoreSlim(Math.Max(1, maxCount));
        }

        public async Task Add(Func<Task> task)
        {
            await slots.WaitAsync();
            try
            {
                await task();
            }
            finally
            {
                slots.Release();
            }
        }
    }
}
