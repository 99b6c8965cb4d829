/*
 * Two message types that carry a stock code and quote-type code out of the index list, one for the
 * trend-chart module and one for the mini window. They have the same shape but are distinct types.
 */
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 描述指数表发送到其他模块的信息 --走势图模块
    /// </summary>
    public class StockIndexListToStockWicket
    {
        /// <summary> 股票代码 </summary>
        public string StockCode { get; set; }
        /// <summary> 行情类型：SH,SZ,HK,US </summary>
        public string HqTypeCode { get; set; }
        public StockIndexListToStockWicket() { }
        /// <summary>
        /// Stores both codes as given, without validation. The parameterless constructor leaves
        /// both null.
        /// </summary>
        public StockIndexListToStockWicket(string stockCode, string hqTypeCode)
        {
            StockCode = stockCode;
            HqTypeCode = hqTypeCode;
        }
    }

    /// <summary>
    /// 描述指数表发送到其他模块的信息 --迷你窗口模块
    /// </summary>
    public class StockIndexListToMiniWindow
    {
        /// <summary> 股票代码 </summary>
        public string StockCode { get; set; }
        /// <summary> 行情类型：SH,SZ,HK,US </summary>
        public string HqTypeCode { get; set; }
        public StockIndexListToMiniWindow() { }
        /// <summary>
        /// Same as the trend-chart message: both values are stored unchecked, and the default
        /// constructor leaves them null.
        /// </summary>
        public StockIndexListToMiniWindow(string stockCode, string hqTypeCode)
        {
            StockCode = stockCode;
            HqTypeCode = hqTypeCode;
        }
    }
}
