// Stand-in for Microsoft.Bcl.Async's System.Threading.Tasks.TaskEx (not served by any registry):
// the .NET 4.0 helpers, forwarded to the Task methods that .NET 4.5 and later provide.
using System;
using System.Threading;

namespace System.Threading.Tasks
{
    /// <summary>
    /// This stub has only these overloads, while the TaskEx of Microsoft.Bcl.Async also offers
    /// WhenAll, WhenAny, Yield and further Run and Delay forms.
    /// </summary>
    public static class TaskEx
    {
        public static Task Run(Action action)
        {
            return Task.Run(action);
        }

        public static Task Run(Action action, CancellationToken cancellationToken)
        {
            return Task.Run(action, cancellationToken);
        }

        public static Task<TResult> Run<TResult>(Func<TResult> function)
        {
            return Task.Run(function);
        }

        public static Task<TResult> Run<TResult>(Func<TResult> function, CancellationToken cancellationToken)
        {
            return Task.Run(function, cancellationToken);
        }

        public static Task<TResult> Run<TResult>(Func<Task<TResult>> function, CancellationToken cancellationToken)
        {
            return Task.Run(function, cancellationToken);
        }

        public static Task<TResult> FromResult<TResult>(TResult result)
        {
            return Task.FromResult(result);
        }

        public static Task Delay(int millisecondsDelay)
        {
            return Task.Delay(millisecondsDelay);
        }

        public static Task Delay(TimeSpan delay, CancellationToken cancellationToken)
        {
            return Task.Delay(delay, cancellationToken);
        }
    }
}
