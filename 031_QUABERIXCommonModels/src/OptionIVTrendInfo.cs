using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// One snapshot of an option product's implied volatility and greeks at a given Date and Time;
    /// the meaning of TimeValue depends on AllDataFlag.
    /// </summary>
    public class OptionIVTrendInfo
    {
        /// <summary>
        /// 期权品种，对应ISMSOption中Option
        /// </summary>
        public string ProdCode { get; set; }
        /// <summary>
        /// 交易所，对应ISMSOption中ETFExchangeID
        /// </summary>
        public string MarketCode { get; set; }
        /// <summary>
        /// 品种对应合约的日期=ISMSOption.IVdate
        /// </summary>
        public int Date { get; set; }
        /// <summary>
        /// 品种对应合约的时间=ISMSOption.IVtime
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// 新增全量标志
        /// </summary>
        public int AllDataFlag { get; set; }
        /// <summary>
        /// 下边的对应ISMSOption的greek1-greek15
        /// </summary>
        public decimal Gamma { get; set; }
        /// <summary>
        /// delta
        /// </summary>
        public decimal Delta { get; set; }
        /// <summary>
        /// These greeks carry no individual mapping here; they continue the greek1-greek15 sequence
        /// noted above Gamma, in declaration order.
        /// </summary>
        public decimal Theta { get; set; }
        public decimal Rho { get; set; }
        public decimal Vega { get; set; }
        public decimal Psi { get; set; }
        public decimal Vanna { get; set; }
        public decimal Volga { get; set; }
        /// <summary>
        /// Only nine greek properties exist, so not all fifteen source greeks are carried.
        /// </summary>
        public decimal Speed { get; set; }
        /// <summary>
        /// 理论iv=ISMSOption.TheoIV
        /// </summary>
        public decimal TheoIV { get; set; }
        /// <summary>
        /// 理论价=ISMSOption.TheoPrice
        /// </summary>
        public decimal TheoPrice { get; set; }
        /// <summary>
        /// 全量数据的时候，这个保存name,增量的时候保存时间价值
        /// </summary>
        public decimal TimeValue { get; set; }
        /// <summary>
        /// 最新IV=ISMSOption.LastTheoIV
        /// </summary>
        public decimal LastIV { get; set; }
        /// <summary>
        /// 品种平值合约的IV=ISMSOption.ATMIV
        /// </summary>
        public decimal AtmIV { get; set; }
        /// <summary>
        /// 入库时间
        /// </summary>
        public DateTime DateTime { get; set; }
    }
}
