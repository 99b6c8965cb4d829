using HSUCF.WPF.Core;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Shared state of the quote component: the watchlist, the chart menus, the spreads templates,
    /// the list the detail views step through and the current product. Each manager is made on
    /// first use and then shared by every quote control.
    /// </summary>
    public static partial class UserContext
    {
        private static readonly object _lock = new object();
        private static IndividualManager _individualManager;
        private static CustomBlockManager _customBlockManager;

        /// <summary>
        /// 自选股管理器; it keeps its groups under the MinuteTrace folder beside the application.
        /// </summary>
        public static IndividualManager IndividualManager
        {
            get
            {
                lock (_lock)
                {
                    if (_individualManager == null)
                    {
                        var manager = new IndividualManager();
                        manager.Initialize(manager.IndividualPath);
                        _individualManager = manager;
                    }
                    return _individualManager;
                }
            }
        }

        /// <summary>
        /// 自定义板块管理器
        /// </summary>
        public static CustomBlockManager CustomBlockManager
        {
            get
            {
                lock (_lock)
                {
                    return _customBlockManager ?? (_customBlockManager = new CustomBlockManager());
                }
            }
        }

        /// <summary>
        /// 当前行情列表 (the list the detail views step through)
        /// </summary>
        public static CurrentQuoteListProvider CurrentQuoteListProvider => CurrentQuoteListProvider.Instance;

        public static EventAggregator EventAggregator => UcfContext.EventAggregator;

        /// <summary>
        /// 当前产品
        /// </summary>
        public static QuoteCode CurrentProduct { get; private set; }

        public static void SetCurrentProduct(QuoteCode quoteCode)
        {
            CurrentProduct = quoteCode;
        }

        /// <summary>
        /// 最近选中的板块
        /// </summary>
        public static BlockInfo BlockInfo { get; set; }

        /// <summary>
        /// 板块列表打开后要滚动到的证券代码
        /// </summary>
        public static string ScrollTarget { get; set; }
    }
}
