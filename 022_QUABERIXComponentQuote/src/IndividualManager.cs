/*
 * Maintains named groups of stock codes by delegating storage to a pluggable provider and
 * announcing successful changes through events. Each change method fills in the default group key
 * when the group name is empty, calls the provider, and raises the matching event only when the
 * provider returns true. Exceptions from the provider and from event handlers are caught and
 * logged, so callers see no exceptions; queries return false or an empty list instead. The
 * provider stays null until Initialize runs, so every other call made before it fails and is only
 * logged. The file also has workbook export under a static lock shared by all instances, an
 * in-place list reorder helper, and a market-code correction that uses quote snapshots.
 */
using HSUCF.Log;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 个股管理器
    /// </summary>
    public class IndividualManager
    {
        /// <summary>保存数据目录</summary>
        private string _SavePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MinuteTrace");
        /// <summary>导入模板目录</summary>
        private string _ImportIndividualTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Template\\Individual\\导入模板.xlsx");

        /// <summary>
        /// The default group key. Any method that receives a null or empty group name uses this
        /// key, and the provider-based Initialize overload can replace it.
        /// </summary>
        private string _IndividualStockName = "Individual_Root_IndividualMain_IndividualStock";
        /// <summary>
        /// 全局个股资源的key
        /// </summary>
        public string IndividualStockName
        {
            get { return _IndividualStockName; }
            // The setter is private, so only Initialize can change the key after construction.
            private set { _IndividualStockName = value; }
        }

        /// <summary>
        /// Defaults to Tail. Its current value is passed into the default provider's constructor
        /// when Initialize(string, ...) runs.
        /// </summary>
        private IndividualAddMode _IndividualAddMode = IndividualAddMode.Tail;

        /// <summary>
        /// 产品添加的模式
        /// </summary>
        public IndividualAddMode IndividualAddMode
        {
            get { return _IndividualAddMode; }
            // The setter stores the value only on this manager. SetIndividualAddMode also pushes
            // the value to a provider that already exists.
            set { _IndividualAddMode = value; }
        }

        /// <summary>
        /// get个股保存数据目录(带文件名)
        /// </summary>
        public string IndividualPath
        {
            get
            {
                // Starts as the MinuteTrace folder under the application base directory.
                // Initialize(string, ...) replaces it with the path it is given.
                return _SavePath;
            }
        }
        /// <summary>
        /// get个股导入模板目录(带文件名)
        /// </summary>
        public string ImportIndividualTemplatePath
        {
            get
            {
                // Starts as the workbook under Template\Individual in the base directory. It is
                // replaced only when Initialize receives a non-empty template path.
                return _ImportIndividualTemplatePath;
            }
        }

        /// <summary>配置文件管理器</summary>
        ConfigurationManager _ConfigurationManager;

        /// <summary>个股配置提供者</summary>
        IIndividualProvider _IndividualProvider = null;

        /// <summary>个股根数据</summary>
        IndividualRoot _IndividualRoot;

        /// <summary>
        /// 个股列表添加事件 时触发
        /// </summary>
        public event IndividualStockChangedEventHandler OnAddIndividualStock;

        /// <summary>
        /// 个股列表删除事件 时触发
        /// </summary>
        public event IndividualStockChangedEventHandler OnRemoveIndividualStock;

        /// <summary>
        /// 个股列表移动事件 时触发
        /// </summary>
        public event IndividualStockMoveEventHandler OnMoveIndividualStock;

        /// <summary>
        /// 个股组 添加事件 时触发
        /// </summary>
        public event IndividualGroupChangedEventHandler OnAddIndividualGroup;

        /// <summary>
        /// 个股组 删除事件 时触发
        /// </summary>
        public event IndividualGroupChangedEventHandler OnRemoveIndividualGroup;

        /// <summary>
        /// 个股组 标题名改变事件 时触发
        /// </summary>
        public event IndividualGroupNameChangedEventHandler OnRenameIndividualGroup;

        /// <summary>
        /// 个股组 移动事件 时触发
        /// </summary>
        public event IndividualGroupMoveEventHandler OnMoveIndividualGroup;


        /// <summary>
        /// 导出个股时的锁
        /// </summary>
        private static readonly object _lockAddRemove = new object();

        /// <summary>
        /// 产品id的hash值
        /// </summary>
        private HashSet<string> hashProId = new HashSet<string>();

        /// <summary>
        /// 构造
        /// </summary>
        public IndividualManager()
        {
        }
        /// <summary>
        /// 初始化方法，用于加载个股配置文件数据到个股管理器中，使用了默认的配置文件提供者。
        /// </summary>
        /// <param name="loadDatapath"></param>
        /// <param name="importTemplatePath"></param>
        public void Initialize(string loadDatapath, string importTemplatePath = "")
        {
            // Sets the save path before the provider is built, so IndividualPath reports the
            // location the data was loaded from.
            this._SavePath = loadDatapath;
            // The provider keeps the key and add mode in effect at this moment. Passing
            // IndividualStockName back in as the key reassigns the same value.
            Initialize(new IndividualConfigurationProvider(loadDatapath, IndividualStockName, IndividualAddMode),
                importTemplatePath,
                IndividualStockName);
        }

        /// <summary>
        /// 初始化方法，用于设置自定义的配置文件提供者
        /// </summary>
        /// <param name="configurationProvider">自定义个股配置文件提供者</param>
        /// <param name="importTemplatePath"></param>
        /// <param name="individualStockName">个股资源的key</param>
        public void Initialize(IIndividualProvider configurationProvider, string importTemplatePath = "", string individualStockName = "")
        {
            // Replaces any earlier provider without a null check. A null provider makes every
            // later operation throw, and that exception is only logged.
            _IndividualProvider = configurationProvider;

            // A null or empty template path keeps the current template path.
            if (!string.IsNullOrEmpty(importTemplatePath))
            {
                this._ImportIndividualTemplatePath = importTemplatePath;
            }

            // The default group key is overwritten only when a name is passed.
            if (!string.IsNullOrEmpty(individualStockName))
            {
                IndividualStockName = individualStockName;
            }
        }
        /// <summary>
        /// 初始化加载数据
        /// </summary>
        public void LoadData(string loadDatapath)
        {
            // Same as Initialize(loadDatapath) with the default template path.
            Initialize(loadDatapath);
        }
        /// <summary>
        /// 初始化加载数据
        /// </summary>
        public void LoadData(string loadDatapath, string importTemplatePath)
        {
            // Same as Initialize with an explicit template path. An empty path keeps the current
            // template path.
            Initialize(loadDatapath, importTemplatePath);
        }
        /// <summary>
        /// remove个股
        /// </summary>
        /// <param name="items">个股代码</param>
        /// <param name="groupName">组名</param>
        public void RemoveIndividualStock(List<QuoteCode> items, string groupName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                {
                    // For example, RemoveIndividualStock(items) with no group name removes the
                    // codes from the group keyed by IndividualStockName.
                    groupName = IndividualStockName;
                }

                // The provider's boolean decides whether to notify. A false result ends the call
                // quietly, with no event and no log entry.
                if (this._IndividualProvider.RemoveIndividualStock(items, groupName))
                {
                    if (OnRemoveIndividualStock != null)
                    {
                        // Handler exceptions are caught separately, so a failing subscriber is
                        // logged and the provider's change is kept.
                        try
                        {
                            OnRemoveIndividualStock(groupName, items);
                        }
                        catch (Exception quoteException)
                        {
                            QuoteLogger.Logger.LogException(quoteException, "删除个股失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                // Also catches provider exceptions, including the one thrown when Initialize has
                // not run. The caller cannot tell that the removal failed.
                QuoteLogger.Logger.LogException(quoteException, "删除个股失败", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// remove个股
        /// </summary>
        /// <param name="prodCode">个股代码</param>
        /// <param name="marketCode">交易所</param>
        /// <param name="groupName">组名</param>
        public void RemoveIndividualStock(string prodCode, string marketCode, string groupName = "")
        {
            // Wraps a single code in a one-element list so it follows the same path and raises the
            // same event as a batch call.
            RemoveIndividualStock(new List<QuoteCode>() { new QuoteCode { ProdCode = prodCode, MarketCode = marketCode } }, groupName);
        }

        /// <summary>
        /// 新增个股
        /// </summary>
        /// <param name="items">个股代码</param>
        /// <param name="groupName">组名</param>
        public void AddIndividualStock(List<QuoteCode> items, string groupName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                {
                    groupName = IndividualStockName;
                }
                // Subscribers to OnAddIndividualStock receive the resolved group name, not the
                // empty string the caller may have passed.
                if (this._IndividualProvider.AddIndividualStock(items, groupName))
                {
                    if (OnAddIndividualStock != null)
                    {
                        try
                        {
                            OnAddIndividualStock(groupName, items);
                        }
                        catch (Exception quoteException)
                        {
                            QuoteLogger.Logger.LogException(quoteException, "新增个股失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "新增个股失败", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 新增个股
        /// </summary>
        /// <param name="prodCode">个股代码</param>
        /// <param name="marketCode">交易所</param>
        /// <param name="groupName">组名</param>
        public void AddIndividualStock(string prodCode, string marketCode, string groupName = "")
        {
            // Single-code form of the batch add. The event receives a list with one element.
            AddIndividualStock(new List<QuoteCode>() { new QuoteCode { ProdCode = prodCode, MarketCode = marketCode } }, groupName);
        }

        /// <summary>
        /// 个股移动
        /// </summary>
        /// <param name="items">个股代码</param>
        /// <param name="targetIndex">目标index</param>
        /// <param name="groupName">组名</param>
        public void MoveIndividualStock(List<QuoteCode> items, int targetIndex, string groupName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                {
                    groupName = IndividualStockName;
                }
                // targetIndex goes unchanged to both the provider and the event, so subscribers
                // must read it the way the provider does.
                if (this._IndividualProvider.MoveIndividualStock(items, targetIndex, groupName))
                {
                    if (OnMoveIndividualStock != null)
                    {
                        try
                        {
                            OnMoveIndividualStock(groupName, targetIndex, items);
                        }
                        catch (Exception quoteException)
                        {
                            QuoteLogger.Logger.LogException(quoteException, "个股移动失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "个股移动失败", HSLogLevel.Error);
            }
        }
        /// <summary>
        /// List拖拽移动
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataSource"></param>
        /// <param name="targetIndex"></param>
        /// <param name="predicate"></param>
        public void MoveSource<T>(IList<T> dataSource, int targetIndex, Func<T, bool> predicate)
        {
            // 保证在处理集合时的线程安全，防止多线程操作导致的数据不一致或异常。
            lock (dataSource)
            {
                // ToList takes a snapshot of the matching items in their current order, so
                // removing them below does not disturb the enumeration.
                var moveItems = dataSource.Where(predicate).ToList();
                // When nothing matches, the list is left unchanged.
                if (moveItems.Count() <= 0)
                {
                    return;
                }

                foreach (var item in moveItems)
                {
                    var index = dataSource.IndexOf(item);
                    if (index != -1)
                    {
                        dataSource.RemoveAt(index);
                        // Each removal in front of the target moves the target one place left. For
                        // example, with [A,B,C,D,E], target 4 and moving B and C: removing B makes
                        // the target 3, and removing C makes it 2. The list is now [A,D,E], and
                        // the inserts give [A,D,B,C,E], so the moved items land just before E,
                        // which was at index 4.
                        if (index < targetIndex)
                        {
                            targetIndex--;
                        }
                    }
                }

                foreach (var item in moveItems)
                {
                    // The post-increment puts the moved items next to each other in their original
                    // relative order. After the removals, targetIndex must be between 0 and the
                    // remaining count for Insert to accept it.
                    dataSource.Insert(targetIndex++, item);
                }
            }
        }
        /// <summary>
        /// 个股组 移动事件
        /// </summary>
        /// <param name="items">组名</param>
        /// <param name="targetIndex">目标index</param>
        public void MoveIndividualGroup(List<string> items, int targetIndex)
        {
            try
            {
                // Group moves skip the default-key substitution and pass the group names to the
                // provider exactly as given.
                if (this._IndividualProvider.MoveIndividualGroup(items, targetIndex))
                {
                    if (OnMoveIndividualGroup != null)
                    {
                        try
                        {
                            // The event arguments come in the order target index, then names,
                            // unlike the stock move event, which puts the group name first.
                            OnMoveIndividualGroup(targetIndex, items);
                        }
                        catch (Exception quoteException)
                        {
                            QuoteLogger.Logger.LogException(quoteException, "个股移动失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "个股移动失败", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 判断个股是否存在
        /// </summary>
        /// <param name="prodCode">个股代码</param>
        /// <param name="marketCode">交易所</param>
        /// <param name="groupName">组名</param>
        /// <returns></returns>
        public bool ExistIndividualStock(string prodCode, string marketCode, string groupName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                {
                    groupName = IndividualStockName;
                }

                // A temporary code object is built only for the lookup. The provider decides
                // whether prodCode and marketCode match.
                QuoteCode quoteCode = new QuoteCode { ProdCode = prodCode, MarketCode = marketCode };

                return this._IndividualProvider.ExistIndividualStock(quoteCode, groupName);
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "判断个股是否存在失败", HSLogLevel.Error);
                // A failed lookup returns false, the same result as a stock that is absent.
                return false;
            }
        }
        private string GetGroupHashKey(string first, string second, string third)
        {
            // Joins the three parts with '&'. For example, ("A","B","C") gives "A&B&C". Parts that
            // contain '&' can collide: ("A&B","C","D") and ("A","B&C","D") both give "A&B&C&D".
            return first + "&" + second + "&" + third;
        }

        /// <summary>
        /// remove个股组
        /// </summary>
        /// <param name="groupName">组名</param>
        public void RemoveIndividualGroup(string groupName)
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                {
                    // An empty name here removes the default group itself, not a group chosen by
                    // the caller.
                    groupName = IndividualStockName;
                }
                if (this._IndividualProvider.RemoveIndividualGroup(groupName))
                {
                    if (OnRemoveIndividualGroup != null)
                    {
                        try
                        {
                            OnRemoveIndividualGroup(groupName);
                        }
                        catch (Exception quoteException)
                        {
                            QuoteLogger.Logger.LogException(quoteException, "删除个股组失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "删除个股组失败", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 新增个股组
        /// </summary>
        /// <param name="groupName">组名</param>
        public void AddIndividualGroup(string groupName)
        {
            try
            {
                // The name goes to the provider unchanged. An empty name gets no default-key
                // substitution here.
                if (this._IndividualProvider.AddIndividualGroup(groupName))
                {
                    if (OnAddIndividualGroup != null)
                    {
                        try
                        {
                            OnAddIndividualGroup(groupName);
                        }
                        catch (Exception quoteException)
                        {
                            QuoteLogger.Logger.LogException(quoteException, "新增个股组失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "新增个股组失败", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 重命名个股组
        /// </summary>
        /// <param name="oldGroupName">原组名</param>
        /// <param name="newGroupName">新组名</param>
        public void ReNameIndividualGroup(string oldGroupName, string newGroupName)
        {
            try
            {
                // Subscribers receive both the old and the new name only when the provider reports
                // that the rename succeeded.
                if (this._IndividualProvider.RenameIndividualGroup(oldGroupName, newGroupName))
                {
                    if (OnRenameIndividualGroup != null)
                    {
                        try
                        {
                            OnRenameIndividualGroup(oldGroupName, newGroupName);
                        }
                        catch (Exception quoteException)
                        {
                            // This log message differs from the outer catch, so a handler failure
                            // can be told apart from a provider failure in the logs.
                            QuoteLogger.Logger.LogException(quoteException, "重命名个股组事件处理失败", HSLogLevel.Error);
                        }
                    }
                }
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "重命名个股组失败", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// 获取个股
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public List<QuoteCode> GetIndividualStock(string groupName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(groupName))
                {
                    groupName = IndividualStockName;
                }
                // The resolved group name goes to the provider, which decides what an unknown
                // group returns.
                return this._IndividualProvider.GetIndividualStock(groupName);
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "获取个股失败", HSLogLevel.Error);
            }
            // Reached only after an exception, so an error looks the same as an empty group to the
            // caller.
            return new List<QuoteCode>();
        }

        /// <summary>
        /// 获取 组
        /// </summary>
        /// <returns></returns>
        public List<string> GetIndividualGroup()
        {
            try
            {
                return this._IndividualProvider.GetIndividualGroup();
            }
            catch (Exception quoteException)
            {
                QuoteLogger.Logger.LogException(quoteException, "获取个股组失败", HSLogLevel.Error);
            }
            // An empty list after a logged failure, in the same way as GetIndividualStock.
            return new List<string>();
        }
        /// <summary>
        /// 导出单个组
        /// </summary>
        /// <param name="individualModel"></param>
        /// <param name="fileName"></param>
        public void ExportIndividual(IndividualItemGroup individualModel, string fileName)
        {
            // The lock is static, so exports from every instance run one at a time, not only
            // exports from this manager.
            lock (_lockAddRemove)
            {
                try
                {
                    // Maps IndividualItem property names to the column headers, giving two
                    // columns: product code and exchange.
                    Dictionary<string, string> dictPropertyMap = new Dictionary<string, string>
                    {
                        { "ProdCode", "产品代码" },
                        { "MarketCode", "交易所" }
                    };
                    // A dictionary with one entry, keyed by the group's name, holding that group's
                    // items. Export failures are logged and not rethrown.
                    NPOIHelper.ExportListToExcel(
                        new Dictionary<string, List<IndividualItem>>
                        {
                            { individualModel.Name, individualModel.IndividualItems }
                        },
                        fileName,
                        dictPropertyMap);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "个股导出组失败", HSLogLevel.Error);
                }
            }
        }
        /// <summary>
        /// 导出所有组
        /// </summary>
        /// <param name="fileName"></param>
        public void ExportAllIndividual(string fileName)
        {
            lock (_lockAddRemove)
            {
                try
                {
                    Dictionary<string, string> dictPropertyMap = new Dictionary<string, string>
                    {
                        { "ProdCode", "产品代码" },
                        { "MarketCode", "交易所" }
                    };

                    Dictionary<string, List<IndividualItem>> exportDic = new Dictionary<string, List<IndividualItem>>();

                    // Dictionary.Add throws when two groups share a name. The catch logs it, and
                    // the export call after the loop is never reached.
                    foreach (IndividualItemGroup item in _IndividualRoot.Data)
                    {
                        exportDic.Add(item.Name, item.IndividualItems);
                    }
                    // All groups go to one file through a single export call, using the same
                    // column map as the single-group export.
                    NPOIHelper.ExportListToExcel(
                        exportDic,
                        fileName,
                        dictPropertyMap);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "个股导出组失败", HSLogLevel.Error);
                }
            }
        }

        /// <summary>
        /// 获取准确的 MarketCode 收敛调用   
        /// </summary>
        /// <param name="quoteCode"></param>
        public void QuoteCodeMarketCodeByMic(QuoteCode quoteCode)
        {
            if (quoteCode == null)
            {
                // A null code is ignored and nothing is looked up.
                return;
            }
            // The cached snapshot is tried first. The direct snapshot request runs only when the
            // cache has nothing for this code.
            QUABERIX.Common.Models.QuoteSnapshot quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(quoteCode.ProdCode, quoteCode.MarketCode);
            if (quoteSnapshot == null)
            {
                try
                {
                    // Failures of the direct request are logged and leave the snapshot null, so
                    // the market code stays as it was.
                    quoteSnapshot = QuaberixContext.QuoteAdapter.GetSnapshot(quoteCode.ProdCode, quoteCode.MarketCode, null, null);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "获取行情快照失败", HSLogLevel.Error);
                }
            }

            if (quoteSnapshot != null)
            {
                // Changes the caller's QuoteCode in place with the market code from the snapshot.
                // With no snapshot, the object is left untouched.
                quoteCode.MarketCode = quoteSnapshot.MarketCode;
            }
        }
        /// <summary>
        /// 产品添加的模式
        /// </summary>
        /// <param name="individualAddMode"></param>
        public void SetIndividualAddMode(IndividualAddMode individualAddMode)
        {
            this.IndividualAddMode = individualAddMode;
            // Before Initialize there is no provider, so the mode is only stored. The default
            // Initialize overload later passes it to the provider it builds.
            if (this._IndividualProvider != null)
            {
                this._IndividualProvider.IndividualAddMode = individualAddMode;
            }
        }
    }
}
