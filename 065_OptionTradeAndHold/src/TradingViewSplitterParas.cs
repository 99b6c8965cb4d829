using System.Windows;

namespace OptionTradeAndHold
{
    /// <summary>
    /// All settings are static, so every screen and instance shares one copy of these values.
    /// </summary>
    public class TradingViewSplitterParas
    {
        /// <summary>
        /// 是否为第一次打开 这时候才 SetTradingViewSplitterParas
        /// </summary>
        public static bool isFirstOpen = true;
        /// <summary>
        /// Constructing this sets nothing, because all the state lives in the static fields.
        /// </summary>
        public TradingViewSplitterParas()
        {

        }

        /// <summary>
        /// For TradeView Horizaonal rows
        /// </summary>
        public static GridLength TradingViewTopRowHeight;
        /// <summary>
        /// Until assigned, these rows hold the default GridLength value.
        /// </summary>
        public static GridLength TradingMiddleRowHeight;
        public static GridLength TradingBottomRowHeight;

        /// <summary>
        /// For TradeView vertical columns
        /// </summary>
        public static GridLength LiveChartLeftColumnWidth;
        public static GridLength StrategyRightColumnWidth;


    }
}
