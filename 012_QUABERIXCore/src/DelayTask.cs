/*
 * Runs actions after a delay in two ways: Excute sleeps on a thread-pool task and then hands one
 * action to a scheduler, while QueueExcute adds actions to a shared queue that a loop drains every
 * excuteDelay milliseconds. Both paths use the scheduler given to the constructor, or
 * TaskScheduler.Current when it is null. The static Main instance is built with a scheduler taken
 * from the application dispatcher's synchronization context, so work passed to it runs on that
 * dispatcher thread.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace QUABERIX.Core
{
    public class DelayTask
    {
        private TaskScheduler scheduler;

        private int excuteDelay;

        private ConcurrentQueue<Action> concurrentQueue;

        /// <summary>
        /// Set on the first QueueExcute call; while it is non-null, no second drain loop is
        /// started.
        /// </summary>
        private Task task;
        public DelayTask(TaskScheduler scheduler = null, int excuteDelay = 150)
        {
            concurrentQueue = new ConcurrentQueue<Action>();
            this.scheduler = scheduler;
            this.excuteDelay = excuteDelay;
        }

        public void Excute(Action act,int delay , CancellationToken token)
        {
            var excute= new Action(() =>
            {
                try
                {
                    // This runs on a thread-pool thread, so the sleep does not hold up the target
                    // scheduler; a token cancelled during the sleep keeps act from being
                    // scheduled.
                    Thread.Sleep(delay);
                    if(token.IsCancellationRequested)
                    {
                        return;
                    }
                    Task.Factory.StartNew(act, token, TaskCreationOptions.PreferFairness, scheduler ?? TaskScheduler.Current);

                }
                catch(TaskCanceledException)
                {
  
                }
                catch(Exception)
                {

                }
            });
            Task.Factory.StartNew(excute, token, TaskCreationOptions.PreferFairness,TaskScheduler.Default);
        }

        public void QueueExcute(Action act)
        {
            concurrentQueue.Enqueue(act);
            if(task==null)
            {
                task = new Task(() =>
                {
                    try
                    {
                        while (true)
                        {
                            Thread.Sleep(excuteDelay);
                            Action excuteChangeMarket = () =>
                            {
                                Action queued;
                                // Each drain empties the queue in FIFO order, so actions queued
                                // within one 150 ms window run together in one pass.
                                while (concurrentQueue.TryDequeue(out queued))
                                {
                                    queued.Invoke();
                                }
                            };                          
                            Task.Factory.StartNew(excuteChangeMarket, CancellationToken.None, TaskCreationOptions.PreferFairness, scheduler ?? TaskScheduler.Current);  

                        }
                    }
                    catch
                    {

                    }
                });
                task.Start();
            }
        }

        static DelayTask()
        {
            TaskScheduler scheduler = null;
            // FromCurrentSynchronizationContext must run on the dispatcher thread to capture its
            // context, so off that thread the call is marshalled there with a blocking Invoke.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    scheduler = TaskScheduler.FromCurrentSynchronizationContext();
                }));
            }
            else
            {
                scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            }

            Main = new DelayTask(scheduler,150);

        }

        public static DelayTask Main { get; }
    }
}
