/*
 * Bundles a group id, a set of revision ids and, for each id, the stored backtest result looked up
 * through the named engine's manager and persist service.
 */
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Engine.BackTesting;

namespace QUABERIX.Component.BackTesting
{
    public class StrategyCompareMessage
    {
        private readonly string _engine;

        public StrategyCompareMessage(IEnumerable<string> revisons, string engine, int groupId)
        {
            _engine = engine;
            GroupId = groupId;
            ResultRevisons = revisons;
            // Select is deferred. Every enumeration of Messages repeats the manager and service
            // lookups for each revision.
            Messages = revisons.Select((string i) => { return GetStrategyResultMsg(i); });
        }
        public IEnumerable<string> ResultRevisons { get; set; }
        public int GroupId { get; set; }

        public IEnumerable<ResultMessage> Messages { get; set; }

        /// <summary>
        /// Returns null when the manager, the persist service or the historic backtest is missing.
        /// Such entries appear as null items in Messages rather than being skipped.
        /// </summary>
        private ResultMessage GetStrategyResultMsg(string rev)
        {
            BaseStrategyManager manager = StrategyEngineManager.GetManager(_engine);
            if (manager == null) return null;
            BacktestPersistService persist = BacktestPersistService.GetService(manager.StrategyPersistKey);
            if (persist == null) return null;
            return persist.GetHistoricBacktest(rev)?.Result;
        }
    }
}
