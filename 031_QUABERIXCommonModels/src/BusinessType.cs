namespace QUABERIX.Common.Models
{
	/// <summary>
	/// 交易业务类型
	/// </summary>
    public enum BusinessType
    {
        /// <summary>
        /// 暂无
        /// </summary>
        None = 0,

        /// <summary>
        /// 代表净价交易
        /// </summary>
        LastPrice= 1,

		/// <summary>
		/// 全价买入价
		/// </summary>
		BuyPrice = 2,

		/// <summary>
		/// 全价卖出价
		/// </summary>
		SellPrice = 3,

		/// <summary>
		/// 全价买入
		/// </summary>
		FullBuyPrice=4,

		/// <summary>
		/// 全价卖出
		/// </summary>
		FullSellPrice=5,

		/// <summary>
		/// 买入收率
		/// </summary>
		BuyYields=6,

		/// <summary>
		/// 卖出收率
		/// </summary>
		SellYields=7,

		/// <summary>
		/// 总收益率
		/// </summary>
		TotalReturn=8,

		/// <summary>
		/// 净价交易
		/// </summary>
		NetPrice= 9,

		/// <summary>
		/// 全价交易
		/// </summary>
		FullPrice = 10, 

		/// <summary>
		/// K线图: 普通K线
		/// </summary>
		K_LINE = 11,

		/// <summary>
		/// K线图: 股票式K线(成交价)
		/// </summary>
		StockA = 12,

		/// <summary>
		/// K线图: 外汇K线
		/// </summary>
		Curency = 13,

		/// <summary>
		/// K线图: 人民币债券K线
		/// </summary>
		CNYBond = 14,

		/// <summary>
		/// K线图: 港股K线
		/// </summary>
		Hkex = 15,

		/// <summary>
		/// K线图: 远期K线
		/// </summary>
		Forward = 16,

		/// <summary>
		/// K线图: 掉期K线
		/// </summary>
		Swap = 17,

		/// <summary>
		/// K线图: 现货指数普通K线
		/// </summary>
		NormalKLine = 18,
    }
}
