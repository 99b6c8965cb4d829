// Stands in for the HSUCF host framework (HSUCF.WPF.Core): in-process publish/subscribe bus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace HSUCF.WPF.Core
{
    /// <summary>
    /// Delivers a published message to every subscriber that implements IHandle&lt;T&gt;
    /// for the message type; a subscriber stays registered until it unsubscribes. A subscriber may register under a handle id; a publish that names
    /// target handle ids reaches only subscribers registered under one of them.
    /// </summary>
    public partial class EventAggregator
    {
        private sealed class Entry
        {
            public object Subscriber;
            public string HandleId;
        }

        private readonly List<Entry> _entries = new List<Entry>();
        private readonly object _lock = new object();

        public void Subscribe(object subscriber, string handleId = null)
        {
            if (subscriber == null) return;
            lock (_lock)
            {
                _entries.RemoveAll(e => ReferenceEquals(e.Subscriber, subscriber));
                _entries.Add(new Entry { Subscriber = subscriber, HandleId = handleId });
            }
        }

        public void Unsubscribe(object subscriber)
        {
            lock (_lock)
            {
                _entries.RemoveAll(e => ReferenceEquals(e.Subscriber, subscriber));
            }
        }

        /// <param name="onUIThread">true: handlers run on the UI dispatcher when one exists.</param>
        /// <param name="uniqueIdentity">identifies the sender; handed to each handler as its srcHandleID.</param>
        /// <param name="targetHandleIds">when given, only subscribers registered under these ids receive it.</param>
        public void Publish<T>(T message, bool onUIThread = true, string uniqueIdentity = null, params string[] targetHandleIds)
        {
            var targets = targetHandleIds?.Where(id => !string.IsNullOrEmpty(id)).ToArray();
            List<IHandle<T>> handlers;
            lock (_lock)
            {
                handlers = _entries
                    .Where(e => targets == null || targets.Length == 0 || targets.Contains(e.HandleId))
                    .Select(e => e.Subscriber as IHandle<T>)
                    .Where(h => h != null)
                    .ToList();
            }
            if (handlers.Count == 0) return;
            Action deliver = () =>
            {
                foreach (var h in handlers)
                {
                    h.MsgHandle(message, uniqueIdentity);
                }
            };
            Dispatcher dispatcher = onUIThread ? UiDispatcher() : null;
            if (dispatcher != null && !dispatcher.CheckAccess())
                dispatcher.BeginInvoke(deliver);
            else
                deliver();
        }

        private static Dispatcher UiDispatcher()
        {
            try
            {
                return ApplicationDispatcher();
            }
            catch (Exception)
            {
                // no WPF application in this process
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Dispatcher ApplicationDispatcher() => System.Windows.Application.Current?.Dispatcher;
    }
}
