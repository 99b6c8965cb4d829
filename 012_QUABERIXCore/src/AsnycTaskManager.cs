/*
 * Starts a task running the given function and, when it ends, runs the callback on the caller's
 * synchronization context if there is one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QUABERIX.Core
{
    public class AsnycTaskManager<T>
    {
        public static Task<T> Run(Func<T> before, Action<Task<T>> uiContinue)
        {
            Task<T> task = new Task<T>(before);
            task.ContinueWith(uiContinue, SynchronizationContext.Current != null
                ? TaskScheduler.FromCurrentSynchronizationContext()
                : TaskScheduler.Current);
            task.Start();
            // Returns the work task itself, not the callback's continuation.
            return task;
        }
    }
}
