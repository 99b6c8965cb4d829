/*
 * Relays messages published by one layout element to the other elements of its group. Publish
 * queues the message, signals an AutoResetEvent and starts a background task on the first call.
 * That task waits for the signal, drains the queue and posts each delivery to the panel's
 * dispatcher, so Receive on each target runs on the UI thread after Publish has returned.
 */
namespace QUABERIX.Core.LayoutManager
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Delivers messages between elements of the same group
    /// </summary>
    public class EventManagerService
    {
        protected LayoutPanel _panel;
        private BlockingCollection<LayoutMessage<object>> queue;
        private AutoResetEvent event2;
        private object syncRoot;

        private Task task;
        private bool run = true;

        public EventManagerService(LayoutPanel panel)
        {
            this.queue = new BlockingCollection<LayoutMessage<object>>();
            this.event2 = new AutoResetEvent(false);
            this.syncRoot = new object();

            _panel = panel;
        }

        protected internal void Publish<T>(ILayoutElement sender, T message)
        {
            if(null == sender || null == message) return;
            if (null == _panel) return;

            LayoutMessage<object> item = new LayoutMessage<object>();
            item.Sender = sender;
            item.Message = message;
            this.queue.Add(item);
            this.event2.Set();

            // The worker task is created lazily, on the first Publish that passes the null checks.
            if (null == task)
            {
                this.task = new Task(this.Receive);
                task.Start();
            }
        }

        private void Receive()
        {
            while (this.run)
            {
                event2.WaitOne();

                // One wake drains everything queued: if three messages arrive before the worker
                // wakes, the single coalesced signal still delivers all three.
                while (queue.Count > 0)
                {
                    LayoutMessage<object> m = queue.Take();
                    if (null == m || null == m.Message || null == m.Sender)
                        continue;

                    _panel.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        foreach (LayoutElement element in WPFHelper.GetChildObjects<LayoutElement>(_panel))
                        {
                            // The sender never receives its own message; only elements whose
                            // GroupID equals the sender's do, so a sender in group 2 reaches only
                            // other group-2 elements.
                            if (element.Equals(m.Sender))
                                continue;

                            ILayoutElement target = element;
                            if (null != target && target.GroupID == m.Sender.GroupID)
                                target.Receive<object>(m.Message);
                        }
                    }));
                }
            }
        }
    }
}
