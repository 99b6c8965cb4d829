/*
 * Feeds live ticks from the QuaberixContext quote adapter into Lean. Each instance listens to the
 * adapter's published snapshots and queues a Tick only for symbols it has subscribed, and Lean
 * pulls them with GetNextTicks. Adapter subscriptions are reference-counted in a static dictionary
 * shared by all instances. A symbol is therefore subscribed with the adapter on its first request
 * and cancelled when its last requester unsubscribes.
 */
using QuantConnect;
using QuantConnect.Algorithm;
using QuantConnect.Data;
using QuantConnect.Data.Market;
using QuantConnect.Interfaces;
using QuantConnect.Packets;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Core;
using QUABERIX.Common.Models;

namespace QUABERIX.Engine.BackTesting.Lean
{
    public class QuaberixLiveDataQueue : IDataQueueHandler
    {
        private readonly ConcurrentQueue<BaseData> _ticks;
        /// <summary>
        /// Symbols this instance wants ticks for; guarded by _sync.
        /// </summary>
        private readonly HashSet<Symbol> _symbols;
        private readonly object _sync = new object();
        /// <summary>
        /// Per-symbol subscriber count across every instance; the adapter subscription exists while
        /// the count is at least 1.
        /// </summary>
        private static readonly ConcurrentDictionary<Symbol, int> _Totalsymbols = new ConcurrentDictionary<Symbol, int>();

        public QuaberixLiveDataQueue()
        {
            _ticks = new ConcurrentQueue<BaseData>();
            _symbols = new HashSet<Symbol>();

            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
        }

        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            lock (_sync)
            {
                // The key is the product code plus the first dot-separated segment of the market
                // code. For example, ProdCode ABC with MarketCode MK.X gives ABC.MK, which must
                // match the subscribed symbol's text. The tick uses LastPrice, CurrentAmount cast
                // to int, and local receive time.
                if (_symbols.Contains(snapshot.ProdCode + "." + snapshot.MarketCode.Split('.')[0]))
                    _ticks.Enqueue(new Tick()
                    {
                        Time = DateTime.Now,
                        Symbol = snapshot.ProdCode + "." + snapshot.MarketCode.Split('.')[0],
                        Value = snapshot.LastPrice,
                        TickType = TickType.Trade,
                        Quantity = (int)snapshot.CurrentAmount
                    });
            }
        }

        public IEnumerable<BaseData> GetNextTicks()
        {
            BaseData tick;
            // Drains only what is queued while enumerating; an empty queue yields nothing instead
            // of blocking.
            while (_ticks.TryDequeue(out tick))
            {
                yield return tick;
            }
        }

        /// <summary>
        /// Adds the specified symbols to the subscription
        /// </summary>
        /// <param name="job">Job we're subscribing for:</param>
        /// <param name="symbols">The symbols to be added keyed by SecurityType</param>
        public void Subscribe(LiveNodePacket job, IEnumerable<Symbol> symbols)
        {
            foreach (var symbol in symbols)
            {
                lock (_sync)
                {
                    // Already subscribed elsewhere: the count is bumped and the symbol added
                    // locally, with no further adapter call.
                    if (_Totalsymbols.ContainsKey(symbol))
                    {
                        int _total;
                        _Totalsymbols.TryGetValue(symbol, out _total);
                        _Totalsymbols.TryUpdate(symbol, _total + 1, _total);
                        _symbols.Add(symbol);
                        continue;
                    }

                    // Symbols are expected as code.market; the snapshot supplies the adapter's
                    // full market code for the subscription.
                    var strs = symbol.ToString().Split('.');
                    if (strs.Length != 2) return;

                    var market = QuaberixContext.QuoteAdapter.GetSnapshot(strs[0], strs[1]).MarketCode;
                    QuaberixContext.QuoteAdapter.Subscribe(strs[0], market, this, SubscribeType.Real);

                    _Totalsymbols.TryAdd(symbol, 1);
                    _symbols.Add(symbol);
                }
            }
        }

        /// <summary>
        /// Removes the specified symbols to the subscription
        /// </summary>
        /// <param name="job">Job we're processing.</param>
        /// <param name="symbols">The symbols to be removed keyed by SecurityType</param>
        public void Unsubscribe(LiveNodePacket job, IEnumerable<Symbol> symbols)
        {
            foreach (var symbol in symbols)
            {
                lock (_sync)
                {
                    int _total;
                    _Totalsymbols.TryGetValue(symbol, out _total);

                    // The last subscriber removes the entry and cancels the adapter subscription,
                    // and a count above 1 is decremented. A symbol with no entry reads 0 and only
                    // leaves the local set.
                    if (_total == 1)
                    {
                        _Totalsymbols.TryRemove(symbol, out _total);
                        var strs = symbol.ToString().Split('.');
                        var market = QuaberixContext.QuoteAdapter.GetSnapshot(strs[0], strs[1]).MarketCode;
                        QuaberixContext.QuoteAdapter.CancelSubscribe(strs[0], market, this);
                    }
                    else if (_total > 1)
                    {
                        _Totalsymbols.TryUpdate(symbol, _total - 1, _total);
                    }

                    _symbols.Remove(symbol);
                }
            }
        }
    }
}
