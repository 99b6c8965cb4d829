using System;
using System.Collections.Generic;
using System.IO;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using HSUCF.Log;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// Default strategy manager
    /// </summary>
    public class DefaultStrategyManager : BaseStrategyManager
    {
        #region private data
        /// <summary>
        /// Strategy database, strategy id -> strategy info
        /// </summary>
        private Dictionary<string, StrategyInfo> _strategies = new Dictionary<string, StrategyInfo>();
        #endregion

        #region constructor
        /// <summary>
        /// Create instance
        /// </summary>

        public DefaultStrategyManager()
        {
            // Directory operations go to the persistence service, not to StorageDirectory.
            this.SupportStrategyDirectory = true;
            this.StorageDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strategies");
            // Loads from the folder set on the line above. Assigning StorageDirectory later does
            // not reload until ReloadStrategy is called.
            this.ReloadStrategy();
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the storage directory name
        /// </summary>
        public string StorageDirectory { get; set; }
        #endregion

        #region ISupportStrategyDirectory Members
        /// <summary>
        /// Check if manager support strategy directory
        /// </summary>
        public override bool SupportStrategyDirectory { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// Initialize function
        /// </summary>
        public override void Initialize()
        {

        }

        /// <summary>
        /// Create default strategy
        /// </summary>
        /// <returns></returns>
        public override StrategyInfo CreateDefaultStrategy(string businessType)
        {
            // Returns null for every business type.
            return null;
        }

        /// <summary>
        /// Load strategies
        /// </summary>
        public void ReloadStrategy()
        {
            // Any failure, including a missing folder, is swallowed. Strategies added before the
            // failure stay loaded.
            try
            {
                var folder = this.StorageDirectory;
                var files = Directory.EnumerateFiles(folder, "*.xml");
                foreach (var file in files)
                {
                    StrategyInfo strategy = null;
                    // Files that fail to deserialize are skipped.
                    if (SerializableHelper.Deserialize<StrategyInfo>(ref strategy, file))
                    {
                        // Add throws on a duplicate StrategyId, which ends the loop through the
                        // catch below. Calling ReloadStrategy again without clearing stops at the
                        // first file already loaded.
                        this._strategies.Add(strategy.StrategyId, strategy);
                    }
                }
            }
            catch
            {
            }
        }

        #region private methods

        /// <summary>
        /// Gets file path for strategy
        /// </summary>
        /// <param name="strategy">strategy</param>
        /// <returns>file path</returns>
        private string GetStrategyFilePath(StrategyInfo strategy)
        {
            // The file name is the id plus .xml, the pattern ReloadStrategy reads, so the id must
            // be usable as a file name.
            return Path.Combine(this.StorageDirectory, strategy.StrategyId + ".xml");
        }

        /// <summary>
        /// Delete strategy file
        /// </summary>
        /// <param name="strategy">Strategy</param>
        private void DeleteStrategyFile(StrategyInfo strategy)
        {
            // Errors are swallowed, so Delete still drops the in-memory entry when the file stays
            // on disk.
            try
            {
                string path = GetStrategyFilePath(strategy);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Write strategy info into file
        /// </summary>
        /// <param name="strategy">strategy</param>
        private void WriteStrategyToFile(StrategyInfo strategy)
        {
            // Serialization errors are not caught here and reach the caller of Save or Update.
            SerializableHelper.Serialize<StrategyInfo>(strategy, this.GetStrategyFilePath(strategy));
        }

        #endregion

        /// <summary>
        /// Save strategy
        /// </summary>
        /// <param name="strategy">Strategy to save</param>
        public override string Save(StrategyInfo strategy)
        {
            // A null or empty id gets a new GUID, written back onto the passed object.
            if (string.IsNullOrEmpty(strategy.StrategyId))
            {
                strategy.StrategyId = Guid.NewGuid().ToString();
            }
            // The map is updated before the write, so a write that throws leaves the strategy in
            // memory but not on disk.
            this._strategies[strategy.StrategyId] = strategy;
            this.WriteStrategyToFile(strategy);
            return strategy.StrategyId;
        }

        /// <summary>
        /// Update strategy
        /// </summary>
        /// <param name="strategy">Strategy to update</param>
        public override void Update(StrategyInfo strategy)
        {
            // Adds the strategy if its id is unknown. A null id throws ArgumentNullException.
            this._strategies[strategy.StrategyId] = strategy;
            this.WriteStrategyToFile(strategy);
        }

        /// <summary>
        /// Delete strategy
        /// </summary>
        /// <param name="strategyId">Id of strategy to delete</param>
        public override void Delete(string strategyId)
        {
            // Unknown ids are ignored. The file is removed before the map entry.
            if (!this._strategies.ContainsKey(strategyId))
            {
                return;
            }
            this.DeleteStrategyFile(this._strategies[strategyId]);
            this._strategies.Remove(strategyId);
        }

        /// <summary>
        /// Gets strategies
        /// </summary>
        /// <returns>strategies</returns>
        public override IEnumerable<StrategyInfo> GetStrategies()
        {
            // Returns the live value collection, not a copy. Enumerating it while Save, Update or
            // Delete changes the map throws InvalidOperationException.
            return this._strategies.Values;
        }

        /// <summary>
        /// Gets strategy
        /// </summary>
        /// <param name="strategyId">Strategy id</param>
        /// <returns>Strategy</returns>
        public override StrategyInfo GetStrategy(string strategyId)
        {
            // Returns null for an unknown id. A null id throws ArgumentNullException.
            if (!this._strategies.ContainsKey(strategyId))
            {
                return null;
            }
            return this._strategies[strategyId];
        }

        /// <summary>
        /// Delete strategy directory
        /// </summary>
        /// <param name="directoryId">directory id</param>
        public override void DeleteStrategyDirectory(string directoryId)
        {
            // This and the directory methods below go to the persistence service under
            // StrategyPersistKey and never touch the XML files in StorageDirectory.
            BacktestPersistService.GetService(StrategyPersistKey).DeleteStrategyDirectory(directoryId);
        }

        /// <summary>
        /// Gets strategy directories
        /// </summary>
        /// <returns>strategy directories</returns>
        public override IEnumerable<IStrategyDirectory> GetStrategyDirectories()
        {
            return BacktestPersistService.GetService(StrategyPersistKey).GetStrategyDirectories();
        }

        /// <summary>
        /// Gets the strategy directory by id
        /// </summary>
        /// <param name="directoryId">argument to gets strategy</param>
        /// <returns>the strategy directory by id</returns>
        public override IStrategyDirectory GetStrategyDirectory(string directoryId)
        {
            return BacktestPersistService.GetService(StrategyPersistKey).GetStrategyDirectory(directoryId);
        }

        /// <summary>
        /// Gets the strategy directory's child directory
        /// </summary>
        /// <param name="directoryId">id of parent directory</param>
        /// <returns></returns>
        public override IEnumerable<IStrategyDirectory> GetChildStrategyDirectory(string directoryId)
        {
            return BacktestPersistService.GetService(StrategyPersistKey).GetChildStrategyDirectory(directoryId);
        }

        /// <summary>
        /// Add strategy diretory
        /// </summary>
        /// <param name="directoryName">directory name</param>
        /// <param name="directoryId">id of parent directory</param>
        /// <returns>new directory</returns>
        public override string AddStrategyDirectory(string directoryName, string directoryId)
        {
            return BacktestPersistService.GetService(StrategyPersistKey).AddStrategyDirectory(directoryName, directoryId);
        }

        /// <summary>
        /// Gets the strategies in directory
        /// </summary>
        /// <param name="directoryId">id of directory</param>
        /// <returns></returns>
        public override IEnumerable<IStrategy> GetStrategiesInDirectory(string directoryId)
        {
            return BacktestPersistService.GetService(StrategyPersistKey).GetStrategiesInDirectory(directoryId);
        }

        /// <summary>
        /// Update strategy in directory
        /// </summary>
        /// <param name="strategyId">id of strategy</param>
        /// <param name="directoryId">id of directory of s</param>
        public override void SetStrategyDirectory(string strategyId, string directoryId)
        {
            BacktestPersistService.GetService(StrategyPersistKey).SetStrategyDirectory(strategyId, directoryId);
        }

        /// <summary>
        /// Update strategy directory name
        /// </summary>
        /// <param name="directoryId">id of directory</param>
        /// <param name="directoryName">name of directory</param>
        public override void UpdateStrategyDirectoryName(string directoryId, string directoryName)
        {
            BacktestPersistService.GetService(StrategyPersistKey).UpdateStrategyDirectoryName(directoryId, directoryName);
        }
        #endregion
    }
}
