using System;

namespace Prironor.DataModel.KLines
{
    /// <summary>
    /// One point of an intraday trend line; the field meanings follow the comments on each
    /// property.
    /// </summary>
    public class TrendData
    {
        /// <summary>
        /// 商品代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public double AvgPrice { get; set; }

        /// <summary>
        /// 涨跌额
        /// </summary>
        public double Change { get; set; }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double ChangePct { get; set; }

        /// <summary>
        /// 交易日
        /// </summary>
        public int Date { get; set; }

        /// <summary>
        /// 交易日期时间
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 昨收价
        /// </summary>
        public double PreClosePrice { get; set; }

        /// <summary>
        /// 昨结算价
        /// </summary>
        public double PreSettlePrice { get; set; }

        /// <summary>
        /// 显示小数位数
        /// </summary>
        public int PricePricesion { get; set; }

        /// <summary>
        /// 每手股数
        /// </summary>
        public int SharesPerHand { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// 总成交量
        /// </summary>
        public int TotalAmount { get; set; }

        /// <summary>
        /// 总成交额
        /// </summary>
        public double TotalBalance { get; set; }
    }
}
