using System;
using System.Collections.Generic;
using System.Threading;
using Prironor.Log;

namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// 退出任务的执行结果
    /// </summary>
    public enum WorkResult
    {
        /// <summary>
        /// 任务已完成
        /// </summary>
        SUCCESS,
        /// <summary>
        /// 任务已开始，完成后通过ExitTaskManager.Notify通知
        /// </summary>
        AGAIN
    }

    /// <summary>
    /// 程序退出前需要执行的任务
    /// </summary>
    public interface ITask
    {
        string GetTaskName();

        WorkResult Work(ref string msg);
    }

    /// <summary>
    /// 退出任务管理：程序退出前依次执行登记的任务，并等待未完成的任务通知结果
    /// </summary>
    public class ExitTaskManager
    {
        private static ExitTaskManager instance = new ExitTaskManager();

        private readonly List<ITask> tasks = new List<ITask>();

        private readonly HashSet<ITask> pendingTasks = new HashSet<ITask>();

        public static ExitTaskManager GetInstance()
        {
            return instance;
        }

        public void AddTask(ITask task)
        {
            lock (tasks)
            {
                if (!tasks.Contains(task))
                {
                    tasks.Add(task);
                }
            }
        }

        /// <summary>
        /// 任务完成通知
        /// </summary>
        public void Notify(ITask task, WorkResult result, string msg)
        {
            lock (tasks)
            {
                if (result == WorkResult.SUCCESS && pendingTasks.Remove(task))
                {
                    NLogger.LogSysInfo("退出任务完成：" + task.GetTaskName() + " " + msg, "");
                    Monitor.PulseAll(tasks);
                }
            }
        }

        /// <summary>
        /// 执行全部退出任务，等待所有任务完成或超时；全部完成返回true
        /// </summary>
        public bool RunTasks(int timeoutMilliseconds)
        {
            List<ITask> all;
            lock (tasks)
            {
                all = new List<ITask>(tasks);
                pendingTasks.Clear();
                foreach (ITask task in all)
                {
                    pendingTasks.Add(task);
                }
            }
            foreach (ITask task in all)
            {
                string msg = "";
                if (task.Work(ref msg) == WorkResult.SUCCESS)
                {
                    Notify(task, WorkResult.SUCCESS, msg);
                }
            }
            DateTime deadline = DateTime.Now.AddMilliseconds(timeoutMilliseconds);
            lock (tasks)
            {
                while (pendingTasks.Count > 0)
                {
                    TimeSpan left = deadline - DateTime.Now;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(tasks, left))
                    {
                        break;
                    }
                }
                return pendingTasks.Count == 0;
            }
        }
    }
}
