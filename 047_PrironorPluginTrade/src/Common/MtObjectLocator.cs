using System;
using System.Collections.Concurrent;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// Holds one shared instance per type for the trade panels, so that screens opened for the
    /// same job (an order pad and its five-level quotes) share one view model.
    /// </summary>
    public static class MtObjectLocator
    {
        private static readonly ConcurrentDictionary<Type, object> instances = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// The instance kept for T; the first call creates it with T's parameterless constructor.
        /// </summary>
        public static T GetOrDefault<T>() where T : class, new()
        {
            return (T)instances.GetOrAdd(typeof(T), t => new T());
        }
    }
}
