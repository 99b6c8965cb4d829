namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// One left-hand menu entry, tying a display name to a market and block; InitSubItemsBySdk
    /// marks entries whose children are loaded from the SDK rather than given here.
    /// </summary>
    public class MarketMenuItem
    {
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 该菜单对应的行情市场
        /// </summary>
        public string MarketCode { get; set; }

        /// <summary>
        /// 该菜单对应的板块Code
        /// </summary>
        public string BlockCode { get; set; }

        /// <summary>
        /// 该菜单对应的板块ID
        /// </summary>
        public string BlockId { get; set; }

        public string ParentName { get; set; }

        /// <summary>
        /// 是否需要从SDK初始化子项列表
        /// </summary>
        public bool InitSubItemsBySdk { get; set; }

        public bool IsShowByTree { get; set; }

        public DataSourceType DataSourceType { get; set; }
    }
}
