/*
 * Stores and fetches backtest records through an IPersistServiceProvider: strategy revisions,
 * simple and full backtest result revisions, and strategy directory revisions. GetService caches
 * one instance per key in a static concurrent dictionary, and each instance gets a
 * DefaultPersistService built from that key. Most methods are thin wrappers over the provider.
 * Updates first fetch the latest stored record, change one field and write it back. Setting the
 * provider also subscribes the instance to the UCF event aggregator.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using LiteDB;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Core;

namespace QUABERIX.Engine.BackTesting
{
    public class BacktestPersistService
    {
        /// <summary>
        /// Keyed by the string given to GetService, so a key keeps the same instance for the life
        /// of the process.
        /// </summary>
        static ConcurrentDictionary<string, BacktestPersistService> cache =
            new ConcurrentDictionary<string, BacktestPersistService>();
        public static BacktestPersistService GetService(string key)
        {
            // Under contention, ConcurrentDictionary.GetOrAdd may run the factory more than once
            // but keeps only one result.
            return cache.GetOrAdd(key, e => new BacktestPersistService(key));
        }
        IPersistServiceProvider _persistService;
        public IPersistServiceProvider PersistService
        {
            get { return _persistService; }
            private set { _persistService = value; }
        }

        /// <summary>
        /// Not used by GetService. The base path comes from the "GlobalProjectDirectory" setting,
        /// falling back to that literal relative name. For example, "D:/proj" becomes
        /// "D:/proj/PersistCache/BacktestPersist".
        /// </summary>
        BacktestPersistService()
        {
            string dir = QuaberixContext.GetConfig("GlobalProjectDirectory");
            if (string.IsNullOrEmpty(dir))
            {
                dir = "GlobalProjectDirectory";
            }
            SetPersistServiceProvider(new DefaultPersistService(dir + "/PersistCache/BacktestPersist"));
        }

        BacktestPersistService(string key)
        {
            SetPersistServiceProvider(new DefaultPersistService(key));
        }
        /// <summary>
        /// Every later call in this class goes to the provider set here.
        /// </summary>
        public void SetPersistServiceProvider(IPersistServiceProvider persistService)
        {
            PersistService = persistService;
            UcfContext.EventAggregator.Subscribe(this, null);

        }

        /// <summary>
        /// Returns every revision stored for the strategy id, while GetStrategy keeps only the last
        /// match.
        /// </summary>
        public IEnumerable<StrategyRevison> GetStrategyHistory(string strategyId)
        {
            return PersistService.Where<StrategyRevison>(e => e.StrategyInfo.StrategyId == strategyId).ToList();
        }
        public IEnumerable<StrategyRevison> GetStrategies()
        {
            return PersistService.All<StrategyRevison>().ToList();
        }

        /// <summary>
        /// UpdateStrategy and SetStrategyDirectory treat a null result as an unknown strategy and
        /// do nothing.
        /// </summary>
        public StrategyRevison GetStrategy(string strategyId)
        {
            return PersistService.Last<StrategyRevison>(e => e.StrategyInfo.StrategyId == strategyId);
        }
        /// <summary>
        /// Each call inserts a new revision instead of changing one, so repeated adds for one id
        /// build the history that GetStrategyHistory returns.
        /// </summary>
        public void AddStrategy(StrategyInfo strategy)
        {
            StrategyRevison revision = new StrategyRevison();
            revision.StrategyInfo = strategy;
            PersistService.Insert(revision);
        }


        /// <summary>
        /// Only the latest revision is overwritten, and earlier revisions stay unchanged.
        /// </summary>
        public void UpdateStrategy(StrategyInfo strategy)
        {
            StrategyRevison revision = GetStrategy(strategy.StrategyId);
            if (revision == null)
                return;
            revision.StrategyInfo = strategy;
            PersistService.Update(revision);
        }

        /// <summary>
        /// Removes every revision with this id, not just the latest.
        /// </summary>
        public void DeleteStrategy(string strategyId)
        {
            PersistService.Delete<StrategyRevison>(e => e.StrategyInfo.StrategyId == strategyId);
        }


        public StrategySimpleResultRevison GetSimpleHistoricBacktest(Expression<Func<StrategySimpleResultRevison, bool>> predicate)
        {
            return PersistService.FirstOrDefault(predicate);          
        }

        /// <summary>
        /// Unlike the other list reads, this is not copied with ToList, so the provider is
        /// enumerated when the caller iterates.
        /// </summary>
        public IEnumerable<StrategySimpleResultRevison> GetSimpleHistoricBacktest()
        {
            return PersistService.All<StrategySimpleResultRevison>();
        }
        public StrategySimpleResultRevison GetSimpleHistoricBacktest(string revsionId)
        {
            return PersistService.Last<StrategySimpleResultRevison>(e => e.RevisonId == revsionId);
        }
        public void UpdateSimpleHistoricBacktest(StrategySimpleResultRevison revsion)
        {
            PersistService.Update(revsion);
        }

        public void AddSimpleHistoricBacktest(StrategySimpleResultRevison revison)
        {
            PersistService.Insert(revison);
        }


        public void DeleteSimpleHistoricBacktest(string revisionId)
        {
            PersistService.Delete<StrategySimpleResultRevison>(e => e.RevisonId == revisionId);
        }
        /// <summary>
        /// Takes the first match, whereas the simple result lookup above takes the last.
        /// </summary>
        public StrategyResultRevison GetHistoricBacktest(string revsionId)
        {
            return PersistService.FirstOrDefault<StrategyResultRevison>(e => e.RevisonId == revsionId);
        }

        public void AddHistoricBacktest(StrategyResultRevison revison)
        {
            PersistService.Insert(revison);
        }
   
        public void DeleteHistoricBacktest(string revisionId)
        {
            PersistService.Delete<StrategyResultRevison>(e => e.RevisonId == revisionId);
        }


        public IEnumerable<StrategyDirectoryRevison> GetChildStrategyDirectory(string parentDirectoryId)
        {
            return PersistService.Where<StrategyDirectoryRevison>(e => e.ParentDirectoryId == parentDirectoryId).ToList();
        }
        public IEnumerable<StrategyRevison> GetStrategiesInDirectory(string directoryId)
        {
            return PersistService.Where<StrategyRevison>(e => e.DirectoryId == directoryId).ToList();
        }

        public IEnumerable<StrategyDirectoryRevison> GetStrategyDirectories()
        {
            return PersistService.All<StrategyDirectoryRevison>().ToList();
        }
        public StrategyDirectoryRevison GetStrategyDirectory(string directoryId)
        {
            return PersistService.Last<StrategyDirectoryRevison>(e => e.DirectoryId == directoryId);
        }

        /// <summary>
        /// Only the latest revision moves. Older revisions keep their old DirectoryId, so
        /// GetStrategiesInDirectory may still list them under the previous directory.
        /// </summary>
        public void SetStrategyDirectory(string strategyid, string directoryId)
        {
            StrategyRevison revison = GetStrategy(strategyid);
            if (revison == null)
                return;
            revison.DirectoryId = directoryId;
            PersistService.Update(revison);
        }

        /// <summary>
        /// The new id is a fresh GUID string, returned so the caller can use it as a parent or
        /// target directory.
        /// </summary>
        public string AddStrategyDirectory(string directoryName, string parentDirectoryId)
        {
            StrategyDirectoryRevison revison = new StrategyDirectoryRevison();
            revison.ParentDirectoryId = parentDirectoryId;
            revison.DirectoryName = directoryName;
            revison.DirectoryId = Guid.NewGuid().ToString();
            PersistService.Insert(revison);
            return revison.DirectoryId;
        }

        public void UpdateStrategyDirectoryName(string directoryId, string directoryName)
        {
            StrategyDirectoryRevison revison = GetStrategyDirectory(directoryId);
            if (revison == null)
                return;
            revison.DirectoryName = directoryName;
            PersistService.Update(revison);
        }

        /// <summary>
        /// Child directories and strategies that point at this id are left as they are.
        /// </summary>
        public void DeleteStrategyDirectory(string directoryId)
        {
            PersistService.Delete<StrategyDirectoryRevison>(e => e.DirectoryId == directoryId);
        }
    }
}
