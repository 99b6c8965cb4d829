using System;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using static System.Windows.Application;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Helps performance for run and waiting of tasks.
    /// </summary>
    public static class TaskHelper
    {
        /// <summary>
        /// Creates a started Task with current task scheduler, which is the Dispatcher 
        /// task scheduler if currently on the dispatcher thread.
        /// </summary>
        public static Task Run(Action action, TaskScheduler scheduler)
        {
            // DenyChildAttach keeps tasks started inside the action from attaching, so this task
            // completes when the action itself returns.
            return Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.DenyChildAttach, scheduler);
        }

        /// <summary>
        /// Asynchronously waits, until a <see cref="INotifyPropertyChanged"/> interface
        /// is changed fullfill the predicate.
        /// </summary>
        public static Task WaitForProperty<T>(T observable, Func<T, bool> predicate) where T : INotifyPropertyChanged
        {
            // Checks first, so an already satisfied predicate returns a completed task without
            // subscribing.
            if (predicate(observable))
                return Task.FromResult<object>(null);

            TaskCompletionSource<object> tcs = new TaskCompletionSource<object>();
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                if (predicate(observable))
                    tcs.SetResult(null);
            };
            observable.PropertyChanged += handler;
            // Unsubscribes once the task completes; ExecuteSynchronously runs the removal on the
            // completing thread right after SetResult.
            tcs.Task.ContinueWith(t => observable.PropertyChanged -= handler,
                TaskContinuationOptions.ExecuteSynchronously);

            return tcs.Task;
        }
    }
}
