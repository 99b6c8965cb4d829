/*
 * Message classes passed between quote panels and windows: menu items, show flags, and price and
 * amount updates for the trade panel. MiniWicketWindowParam is the single shared object here, so
 * its Sender and Show values are the same for every caller.
 */
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 表达股票选择与板块选择面板发送给自选股菜单的菜单项
    /// </summary>
    public class StockPlateParam
    {
        public string Name { get; set; }
        public string Code { get; set; }
    }

    public class StockPanelGridParam
    {
        public bool Show { get; set; }
    }

    /// <summary>
    /// 迷你行情窗体打开配置类
    /// </summary>
    public class MiniWicketWindowParam
    {
        /// <summary>
        /// The private constructor and the static constructor below make Instance the only object
        /// of this class; the CLR runs a static constructor once.
        /// </summary>
        private MiniWicketWindowParam() { }
        private static MiniWicketWindowParam instance;
        static MiniWicketWindowParam()
        {
            instance = new MiniWicketWindowParam();
        }
        public static MiniWicketWindowParam Instance
        {
            get { return instance; }
        }

        public object Sender { get; set; }
        public bool Show { get; set; }
    }

    /// <summary>
    /// 迷你窗口面板 隐藏、显示 发送给 主窗口
    /// </summary>
    public class MiniWindowToMainWindow
    {
    }

    /// <summary>
    /// 交易五档价格变化后发送到交易面板 价格、数量
    /// </summary>
    public class TradeFivePriceToTradePanel
    {
        /// <summary>
        /// Both are nullable, so a message can carry a price without an amount, or the reverse.
        /// </summary>
        public decimal? Price { get; set; }
        public int? Amount { get; set; }
    }
}
