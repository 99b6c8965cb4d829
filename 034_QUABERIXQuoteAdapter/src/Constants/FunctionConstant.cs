namespace QUABERIX.QuoteAdapter.Constants
{
    /// <summary>
    /// String names for the adapter operations; the value of each constant equals its name, so
    /// renaming a member here without its string, or the other way round, breaks lookups made by
    /// string.
    /// </summary>
    static class FunctionConstant
    {
        /// <summary>
        /// 获取所有服务器列表
        /// </summary>
        public const string AllSevers = "AllSevers";
        /// <summary>
        /// 获取存活的服务器列表
        /// </summary>
        public const string AliveServers = "AliveServers";
        /// <summary>
        /// 获取已连接的服务器列表
        /// </summary>
        public const string ConnectedServers = "ConnectedServers";
        /// <summary>
        /// 方法名，K线(基于偏移量)
        /// </summary>
        public const string GetKLineByOffset = "GetKLineByOffset";
        /// <summary>
        /// 方法名，K线(基于日期范围)
        /// </summary>
        public const string GetKLineByRange = "GetKLineByRange";
        /// <summary>
        /// 方法名，分时
        /// </summary>
        public const string GetTrend = "GetTrend";
        /// <summary>
        /// 方法名，5日分时
        /// </summary>
        public const string GetTrendDay5 = "GetTrendDay5";
        /// <summary>
        /// 方法名，Tick
        /// </summary>
        public const string GetTick = "GetTick";
        /// <summary>
        /// 方法名，按分钟Tick
        /// </summary>
        public const string GetTickByMin = "GetTickByMin";
        /// <summary>
        /// 方法名，快照
        /// </summary>
        public const string GetSnapshot = "GetSnapshot";
        /// <summary>
        /// 方法名，快捷键
        /// </summary>
        public const string GetKeyboradWizard = "GetKeyboradWizard";
        /// <summary>
        /// 方法名，排序
        /// </summary>
        public const string Sort = "Sort";
        /// <summary>
        /// 方法名，排序分组
        /// </summary>
        public const string GetSortGroup = "GetSortGroup";
        /// <summary>
        /// 方法名，市场信息
        /// </summary>
        public const string GetMarketList = "GetMarketList";
        /// <summary>
        /// 方法名，产品信息
        /// </summary>
        public const string GetProductList = "GetProductList";
        /// <summary>
        /// 方法名，获取所属的板块列表
        /// </summary>
        public const string GetBelongBlock = "GetBelongBlock";
        /// <summary>
        /// 方法名，除权除息信息
        /// </summary>
        public const string GetExRights = "GetExRights";
        /// <summary>
        /// 方法名，注册订阅
        /// </summary>
        public const string Subscribe = "Subscribe";
        /// <summary>
        /// 方法名，取消订阅
        /// </summary>
        public const string CancelSubscribe = "CancelSubscribe";
        /// <summary>
        /// 方法名，切换服务器
        /// </summary>
        public const string ServerSwitch = "ServerSwitch";
        /// <summary>
        /// 方法名，测试服务器
        /// </summary>
        public const string ServerTest = "ServerTest";
        /// <summary>
        /// 方法名，初始化
        /// </summary>
        public const string Init = "Init";
        /// <summary>
        /// 方法名，初始化自身数据
        /// </summary>
        public const string InitData = "InitData";
    }
}
