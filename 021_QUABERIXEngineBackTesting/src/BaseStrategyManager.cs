using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Base of the strategy stores that StrategyEngineManager loads beside the engines.
    /// </summary>
    public abstract class BaseStrategyManager
    {
        /// <summary>
        /// Name of the engine whose strategies this manager keeps.
        /// </summary>
        public virtual string StrategyEngine { get; set; }

        /// <summary>
        /// Key of the BacktestPersistService store that holds this manager's records.
        /// </summary>
        public virtual string StrategyPersistKey { get; set; } = "strategy";

        public virtual bool SupportStrategyDirectory { get; set; }

        public abstract void Initialize();

        public abstract StrategyInfo CreateDefaultStrategy(string businessType = null);

        public abstract string Save(StrategyInfo strategy);

        public abstract void Update(StrategyInfo strategy);

        public abstract void Delete(string strategyId);

        public abstract IEnumerable<StrategyInfo> GetStrategies();

        public abstract StrategyInfo GetStrategy(string strategyId);

        public virtual void DeleteStrategyDirectory(string directoryId)
        {
        }

        public virtual IEnumerable<IStrategyDirectory> GetStrategyDirectories()
        {
            return Enumerable.Empty<IStrategyDirectory>();
        }

        public virtual IStrategyDirectory GetStrategyDirectory(string directoryId)
        {
            return null;
        }

        public virtual IEnumerable<IStrategyDirectory> GetChildStrategyDirectory(string directoryId)
        {
            return Enumerable.Empty<IStrategyDirectory>();
        }

        public virtual string AddStrategyDirectory(string directoryName, string directoryId)
        {
            return null;
        }

        public virtual IEnumerable<IStrategy> GetStrategiesInDirectory(string directoryId)
        {
            return Enumerable.Empty<IStrategy>();
        }

        public virtual void SetStrategyDirectory(string strategyId, string directoryId)
        {
        }

        public virtual void UpdateStrategyDirectoryName(string directoryId, string directoryName)
        {
        }

        /// <summary>
        /// Downloads a strategy's code to path; Item1 is 0 on success, Item2 the message or file.
        /// A store without a remote side has nothing to download.
        /// </summary>
        public virtual Tuple<int, string> DownloadStrategy(string strategyId, string path)
        {
            return new Tuple<int, string>(-1, string.Empty);
        }

        public virtual Tuple<int, string> CompressStrategy(string strategyId, string compileFlag)
        {
            return new Tuple<int, string>(-1, string.Empty);
        }

        public virtual Tuple<int, string> DownloadStrategyWithResult(string strategyId, string path, DownloadStrategyMode downloadMode = DownloadStrategyMode.LastResult)
        {
            return DownloadStrategy(strategyId, path);
        }

        public virtual IList<ComplieStrategy> GetComplieStrategies()
        {
            return new List<ComplieStrategy>();
        }

        /// <summary>
        /// The QFormula index (XML) of this manager's strategies, or null before one is kept.
        /// </summary>
        public virtual string GetQformulaIndex()
        {
            var path = QformulaIndexPath;
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public virtual void UpdateQformulaIndex(string xml)
        {
            var path = QformulaIndexPath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, xml);
        }

        private string QformulaIndexPath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QFormula", StrategyPersistKey + ".xml");
    }
}
