using System;
using HSUCF.Log;

namespace QUABERIX.Common.Models
{
    

    /// <summary>
    /// 分时线信息
    /// </summary>
    public partial class TrendInfo
    {
        #region Public Properties

        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdCode { get; set; }

        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode { get; set; }

        /// <summary>
        /// 日期 格式为YYYYMMDD
        /// </summary>
        public int Date { get; set; }

        /// <summary>
        /// 时间 格式为HHMMSSTTT 毫秒为000
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// 日期和时间
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// 每手股数
        /// </summary>
        public int SharesPerHand { get; set; }

        /// <summary>
        /// 价格精度
        /// </summary>
        public int PricePricesion { get; set; }

        /// <summary>
        /// 昨收价
        /// </summary>
        public decimal PreClosePrice { get; set; }

        /// <summary>
        /// 现价
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public decimal AvgPrice { get; set; }

        /// <summary>
        /// 涨跌
        /// </summary>
        public decimal Change { get; set; }

        /// <summary>
        /// 最新涨跌幅
        /// </summary>
        public decimal ChangePct { get; set; }
        
        /// <summary>
        /// 成交金额
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 成交数量 
        /// </summary>
        public decimal Balance { get; set; }

        /// <summary>
        /// 日累计成交金额
        /// </summary>
        public decimal TotalAmount { get; set; }
        
        /// <summary>
        /// 日累计成交数量
        /// </summary>
        public decimal TotalBalance { get; set; }

        /// <summary>
        /// 数量方向性 外盘 看涨
        /// </summary>
        public long IndexRiseTrend { get; set; }

        /// <summary>
        /// 数量方向性 内盘 看跌
        /// </summary>
        public long IndexFallTrend { get; set; }

        /// <summary>
        /// 账户持仓量
        /// </summary>
        public long Position { get; set; }

        /// <summary>
        /// 成交额
        /// </summary>
        public decimal AmountAfterMarket { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public decimal BalanceAfterMarket { get; set; }

        /// <summary>
        /// In this class an "Amount" property holds a money value and a "Balance" property holds a
        /// quantity, the reverse of the usual sense. This value is stored separately from
        /// AmountAfterMarket, and nothing here derives one from the other, so both must be filled
        /// on their own.
        /// </summary>
        public decimal BusinessAmountAfterMarket { get; set; }

        /// <summary>
        /// This is kept apart from BalanceAfterMarket, and neither is computed from the other. Keep
        /// it distinct from its "Amount" counterpart above when mapping fields.
        /// </summary>
        public decimal BusinessBalanceAfterMarket { get; set; }
        #endregion

       
    }
}
