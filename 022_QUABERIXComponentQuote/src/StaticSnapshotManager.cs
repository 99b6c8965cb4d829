/*
 * Caches static snapshots by product and exchange, fetching each from the quote adapter on first
 * request and reusing it afterward. Initialize subscribes once to the market-initialized event,
 * whose handler empties the cache so later requests fetch again. One lock guards the flag, the
 * cache and every fetch.
 */
using System;
using System.Collections.Generic;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 静态快照数据
    /// 确定期货合约:期货代码.交易所以点分割
    /// </summary>
    internal static class StaticSnapshotManager
    {
        private static readonly object _sync = new object();
        private static bool _initialized = false;
        private static Dictionary<string, StaticSnapshot> _staticSnapshots = new Dictionary<string, StaticSnapshot>();
        public static void Initialize()
        {
            if (_initialized) return;
            lock (_sync)
            {
                // The second check under the lock keeps two racing callers from subscribing the
                // handler twice.
                if (_initialized) return;
                _initialized = true;
                QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            }
        }

        private static void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            lock (_sync)
            {
                _staticSnapshots.Clear();
            }
        }
        /// <summary>
        /// 获取静态快照
        /// </summary>
        public static StaticSnapshot GetStaticSnapshot(QuoteCode quoteCode)
        {
            lock (_sync)
            {
               
                // The key joins ProdCode and Mic with a dot, so "A" and "X" give "A.X".
                var key = quoteCode.ProdCode + "." + quoteCode.Mic;
                if (_staticSnapshots.ContainsKey(key))
                    return _staticSnapshots[key];
                try
                {
                    var staticSnapshot = QuaberixContext.QuoteAdapter.GetStaticSnapshot(quoteCode.ProdCode, quoteCode.MarketCode, null);
                    // Null results are not cached, so the next call asks the adapter again.
                    if (staticSnapshot == null)
                        return null;
                    _staticSnapshots[key] = staticSnapshot;
                    return staticSnapshot;
                }
                catch (Exception ex)
                {
                    // The exception is logged and not rethrown, so the caller gets null, as for a
                    // missing snapshot.
                    UcfContext.LogException(ex, "StaticSnapshotManager.GetStaticSnapshot");
                }
                return null;
            }
        }
    }
}
