/*
 * Runs a delegate on the thread pool and waits for it up to a timeout without blocking the caller,
 * then invokes either a completion callback or a timeout callback. Each public overload first
 * rejects a null function, then binds its arguments into a parameterless closure and hands it to
 * one of two cores, one for Action and one for Func<TResult>. Each core queues an outer delegate
 * with BeginInvoke, and that pool thread starts the work with a second BeginInvoke and blocks on
 * its wait handle. A timeout only stops the waiting: the work keeps running, and both callbacks
 * run on the pool thread rather than the caller's.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace QUABERIX.QuoteAdapter.QuoteCommon
{
    /// <summary>
    /// 功能函数执行超时控制控制器
    /// 为执行代码块加上超时保护,防止资源等待死锁导致逻辑无法执行
    /// </summary>
    public static class TimeoutFuncUtility
    {
        public static void CallFunctionWithTimeout<T>(Action<T> function, T arg, int timeout, Action callback,
                                                      Action timeoutCallback)
        {
            // The null check runs on the caller's thread, so the exception reaches the caller
            // instead of being thrown on a pool thread.
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            CallFunctionWithTimeout(() => function(arg), timeout, callback, timeoutCallback);
        }

        public static void CallFunctionWithTimeout<T1, T2>(Action<T1, T2> function, T1 arg1, T2 arg2, int timeout,
                                                           Action callback, Action timeoutCallback)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            CallFunctionWithTimeout(() => function(arg1, arg2), timeout, callback, timeoutCallback);
        }

        public static void CallFunctionWithTimeout(Action function, int timeout, Action callback,
                                                   Action timeoutCallback)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            new Action(() =>
            {
                // EndInvoke is called on completion, so an exception thrown by the work is rethrown
                // on this pool thread and callback is then skipped.
                var timeoutControl = function.BeginInvoke(null, null);
                // timeout is in milliseconds; -1 waits without limit, and 0 only checks whether
                // the work has already finished.
                if (timeoutControl.AsyncWaitHandle.WaitOne(timeout, false))
                {
                    function.EndInvoke(timeoutControl);
                    if (callback != null)
                    {
                        callback();
                    }
                }
                else
                {
                    // On timeout only a trace line is written, naming the delegate's method; for
                    // the argument overloads this is the closure built by that overload, not the
                    // function the caller passed.
                    Trace.WriteLine(string.Format("超时 {0}", function.Method.Name));
                    if (timeoutCallback != null)
                    {
                        timeoutCallback();
                    }
                }
            }).BeginInvoke(null, null);
        }

        public static void CallFunctionWithTimeout<T, TResult>(Func<T, TResult> function, T arg, int timeout,
                                                               Action<TResult> callback, Action timeoutCallback)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            // The closure is a Func<TResult>, so this call resolves to the result-returning core
            // below rather than to itself.
            CallFunctionWithTimeout(() => function(arg), timeout, callback, timeoutCallback);
        }

        public static void CallFunctionWithTimeout<T1, T2, TResult>(Func<T1, T2, TResult> function, T1 arg1, T2 arg2,
                                                                    int timeout,
                                                                    Action<TResult> callback, Action timeoutCallback)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            CallFunctionWithTimeout(() => function(arg1, arg2), timeout, callback, timeoutCallback);
        }
        
        public static void CallFunctionWithTimeout<TResult>(
            Func<TResult> function,
            int timeout,
            Action<TResult> callback,
            Action timeoutCallback)
        {
            if (function == null)
            {
                throw new ArgumentNullException("function");
            }
            new Action(() =>
            {
                var asyncResult = function.BeginInvoke(null, null);
                var timeoutControl = asyncResult;
                if (timeoutControl.AsyncWaitHandle.WaitOne(timeout, false))
                {
                    if (callback != null)
                    {
                        // EndInvoke returns the work's result, or rethrows its exception on this
                        // pool thread before callback runs; with no callback, EndInvoke is not
                        // called at all.
                        callback(function.EndInvoke(asyncResult));
                    }
                }
                else
                {
                    Trace.WriteLine(string.Format("超时 {0}", function.Method.Name));
                    if (timeoutCallback != null)
                    {
                        timeoutCallback();
                    }
                }
            }).BeginInvoke(null, null);
        }
    }
}
