using System;
using System.Collections.Generic;
using System.Threading;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Runtime;
using Prironor.Log;

namespace Prironor.Api.Ufx.Threading
{
    /// <summary>
    /// Runs queued gateway messages on one background thread, in the order they were pushed, and
    /// raises OnReceivedEvent for each.
    /// </summary>
    class T2CommThreadPool: IDisposable
    {
        private string _traceFlag;
        private Thread _thread;
        private AutoResetEvent _threadEvent;
        private Queue<IT2ESBMessage> _T2MessageQueue;
        private object _T2MessageQueueLock;
        /// <summary>
        /// -1 makes the worker wait on the event without a time limit.
        /// </summary>
        private volatile int _timeout;
        private bool _isRunning;
        private int _pendRetryInterval;
        /// <summary>
        /// 消息回调事件。
        /// </summary>
        public event OnReceivedEventHandler OnReceivedEvent;
        public event OnReceivedExceptionHandler OnReceivedExceptionEvent;
        /// <summary>
        /// Despite the name, true means a stop was requested; Run loops while it is false.
        /// </summary>
        private bool IsRunning { get { return _isRunning; } set { _isRunning = value; } }
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public int PendRetryInterval
        {
            get { return this._pendRetryInterval; }
            set { this._pendRetryInterval = value; }
        }
        public T2CommThreadPool(string traceFlag)
	    {
            RuntimeInitializer.Initialize();
            _T2MessageQueueLock = new object();
            _timeout = -1;
		    _traceFlag = traceFlag;
		    // 10 is only the starting capacity; the queue grows without bound.
		    _T2MessageQueue = new Queue<IT2ESBMessage>(10);
		    _thread = new Thread(Run);
		    // Background thread, so a pending worker does not keep the process alive.
		    _thread.IsBackground = true;
    		
		    _threadEvent = new AutoResetEvent(false);
	    }

        /// <summary>
        /// Only signals the worker to stop and does not join it, so a message being handled can
        /// still be running afterwards.
        /// </summary>
        public void Dispose()
        {
            if (_thread != null)
            {
                StopThread();
                _thread = null;
            }
            if (_threadEvent != null)
            {
                _threadEvent.Dispose();
                _threadEvent = null;
            }
            if (_T2MessageQueue != null)
            {
                _T2MessageQueue.Clear();
                _T2MessageQueue = null;
            }
        }

        public void StartThread()
	    {
            _thread.Start();
	    }
	    public void StopThread()
	    {
		    // Sets the stop flag before signalling, so the woken worker sees it and returns.
		    IsRunning = true;
		    _threadEvent.Set();
	    }
        /// <summary>
        /// Returns the queue length after the push; a null message is ignored and the read count is
        /// returned unchanged.
        /// </summary>
        public int PushMessageToQueue(IT2ESBMessage msg)
	    {
		    int msgCount = _T2MessageQueue.Count;
		    if(msg != null)
		    {	
                lock (_T2MessageQueueLock)
                {
                    _T2MessageQueue.Enqueue(msg);
                    msgCount = _T2MessageQueue.Count;
                }
                // Above 200 pending messages every push is logged, with the trace flag and calling
                // thread, to show a consumer falling behind.
                if(msgCount > 200) 
                {
                    NLogger.LogSysInfo(string.Format("队列数量:{0},所在对象:{1}，线程号:{2}", msgCount, this._traceFlag??"", Thread.CurrentThread.ManagedThreadId), "");
                }
                // The event is auto-reset, so several pushes may wake the worker once; the drain
                // loop below makes up for that.
                _threadEvent.Set();
		    }
            return msgCount;
	    }
        private void Run()
	    {
		    while(!IsRunning)
		    {
			    IT2ESBMessage msg = null;
			    int msgCount = 0;
			    // A timed-out wait just loops again and rechecks the stop flag.
			    if (_threadEvent.WaitOne(Timeout))
                {
                    if (IsRunning)
                    {
                        return;
                    }
                    // Drains until the count seen under the lock reaches zero, handling one
                    // message per pass outside the lock.
                    do
                    {
                        lock (_T2MessageQueueLock)
                        {
                            if (_T2MessageQueue == null)
                            {
                                break;
                            }
                            msgCount = _T2MessageQueue.Count;
                            if (msgCount > 0)
                            {
                                msg = _T2MessageQueue.Dequeue();
                                msgCount--;
                            }
                        }
                        if (msg != null)
                        {
                            // OnReceivedEvent has no null check, so a subscriber must be attached
                            // before messages arrive.
                            OnReceivedEvent(this, msg);
                            // With an exception handler attached the message is passed on
                            // undisposed; otherwise it is disposed here after handling.
                            if (OnReceivedExceptionEvent != null)
                            {
                                OnReceivedExceptionEvent(this, msg);
                            }
                            else
                            {
                                if (msg != null)
                                {
                                    msg.Dispose();
                                }
                            }
                        }
                    } while (msgCount > 0);
                }
            }
        }
    }
}
