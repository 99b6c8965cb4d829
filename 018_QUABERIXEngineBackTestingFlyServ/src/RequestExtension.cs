/*
 * Bridges the blocking Request.GetResponse and async code in both directions. GetResponseAsync
 * pushes the blocking call onto the thread pool. RunSync starts an async function on the default
 * scheduler and then blocks until its result is ready.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using HSUCF.Log;
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    internal static class RequestExtension
    {
        public static async Task<Response> GetResponseAsync(this Request request)
        {
            return await Task.Run(() => request.GetResponse());
        }

        #region TASK WRAPPER

        /// <summary>
        /// Using TaskScheduler.Default runs func on the pool with no caller SynchronizationContext.
        /// This keeps a RunSync that blocks a UI thread from waiting on a continuation queued back
        /// to that same thread.
        /// </summary>
        private static readonly TaskFactory _taskFactory = new TaskFactory(CancellationToken.None,
            TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

        /// <summary>
        ///     异步转同步方法</summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="func"></param>
        /// <returns></returns>
        public static TResult RunSync<TResult>(Func<Task<TResult>> func) =>
            _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();

        /// <summary>
        ///     异步转同步方法</summary>
        /// <param name="func"></param>
        public static void RunSync(Func<Task> func) =>
            _taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();

        #endregion
    }
}
