/*
 * Mutable data holder for one candlestick bar. It stores the date, a time in seconds, lot size and
 * price precision, and the previous close, open, high, low, close and settle prices. It also
 * stores volume, turnover amount and ratio, position, and the up and down limit prices.
 */
using System;

namespace QUABERIX.Common.Models
{
    public class KLineInfo
    {
        public int Date { set; get; }

        //时间，秒数表示
        public int Time { set; get; }

        /// <summary>
        /// Nothing here keeps DateTime in step with Date and Time, because each property is set on
        /// its own.
        /// </summary>
        public DateTime DateTime { set; get; }

        //每手股数
        public int SharesPerHand { set; get; }

        //价格小数点之后的位数；分析软件需要，交易不需要
        public int PricePricesion { set; get; }

        //昨日收盘价
        public decimal PreClosePrice { set; get; }

        //今日开盘价
        public decimal OpenPrice { set; get; }

        //今日最高价
        public decimal HighPrice { set; get; }

        //今日最低价
        public decimal LowPrice { set; get; }

        //今日收盘价
        public decimal ClosePrice { set; get; }

        //今日结算价
        public decimal SettlePrice { set; get; }

        //持仓量
        public long Position { set; get; }

        //成交量
        public long Amount { set; get; }

        //成交额
        public long Balance { set; get; }

        //换手率
        public decimal TurnoverRatio { set; get; }

        //涨停价
        public decimal UpPrice { set; get; }

        //跌停价
        public decimal DownPrice { set; get; }
    }
}
