using System.Collections.Generic;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Strategy operations handed to the observers of a workspace panel.
    /// </summary>
    public static class StrategyContext
    {
        private static readonly Dictionary<StrategyPanel, NotifyEventHandler> Observers = new Dictionary<StrategyPanel, NotifyEventHandler>();

        public static void AddObserver(StrategyPanel panel, NotifyEventHandler handler)
        {
            lock (Observers)
            {
                Observers.TryGetValue(panel, out var handlers);
                Observers[panel] = handlers + handler;
            }
        }

        public static void Notify(StrategyPanel panel, StrategyOperation operation, object message)
        {
            NotifyEventHandler handlers;
            lock (Observers)
            {
                Observers.TryGetValue(panel, out handlers);
            }
            handlers?.Invoke(operation, message);
        }
    }
}
