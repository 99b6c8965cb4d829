/*
 * Bridges blocking and task-based code: GetResponseAsync lets a blocking Request.GetResponse call
 * be awaited, while the two RunSync overloads start an async delegate through the shared
 * taskFactory and block the caller until it finishes.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server.Utility
{
    using System.Threading;
    using System.Threading.Tasks;
    using System.Runtime.CompilerServices;

    internal static class AsyncHelper
    {
        #region [Field And Properties]

        private static readonly TaskFactory taskFactory;

        #endregion

        #region [Constructor]
        #endregion

        #region [Static Method]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<QUABERIX.Core.Response> GetResponseAsync(this QUABERIX.Core.Request request)
        {
            // Task.Run moves the blocking GetResponse call to a pool thread; any exception it
            // throws resurfaces at the caller's await.
            return await Task.Run(() =>
            {
                QUABERIX.Core.Response response = request.GetResponse();
                return response;
            });

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TResult RunSync<TResult>(System.Func<Task<TResult>> func)
        {
            // StartNew yields Task<Task<TResult>>; Unwrap gives the inner task, and GetResult
            // blocks, then rethrows its exception directly rather than wrapped in
            // AggregateException.
            return taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RunSync(System.Func<Task> func)
        {
            taskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static AsyncHelper()
        {
            // The default scheduler is the thread pool, so the delegate's awaits never need the
            // blocked caller's context to resume.
            taskFactory = new TaskFactory( CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default );
        }

        #endregion

        #region [Public Method]
        #endregion

        #region [Internal Method]
        #endregion

        #region [Private Method]
        #endregion

        #region [Event Handler]
        #endregion

        #region [Event]
        #endregion

        #region [Class Object](Shoud release by caller)
        #endregion

        #region [Struct Object](Shoud release by caller)
        #endregion

        #region [Interface Object](Shoud release by caller)
        #endregion
    }

}
