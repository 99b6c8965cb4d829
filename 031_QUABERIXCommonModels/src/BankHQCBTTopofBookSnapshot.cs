/*
 * Plain serializable record of one top-of-book snapshot, extending QuoteCode with best buy and
 * sell price, yield, amount and remaining amount per side, plus opening and totals.
 */
using System;

using System.Xml.Serialization;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class BankHQCBTTopofBookSnapshot : QuoteCode
    {
        /// <summary>
        /// Kept as a string, so no time parsing or validation happens here.
        /// </summary>
        public string TransTime { get; set; }
        public double TotalAmt { get; set; } //总提交数量（万张）
        public string SettlTp { get; set; }
        public double OpenPrice { get; set; }
        public double OpenYield2 { get; set; }
        /// <summary>
        /// Each side has its own settlement type, separate from SettlTp.
        /// </summary>
        public string B0SettlTp { get; set; }
        public string S0SettlTp { get; set; }
        public double B0Price { get; set; } //最优买价
        public double S0Price { get; set; } //最优卖价
        public double B0Yield2 { get; set; } //最优买价收益率
        public double S0Yield2 { get; set; } //最优卖价收益率
        public double B0Amount { get; set; } //最优买价数量（万张）
        public double S0Amount { get; set; } //最优卖价数量（万张）
        public double B0LeftAmt { get; set; } //买方向剩余部分（万张）
        public double S0LeftAmt { get; set; } //卖方向剩余部分（万张）
    }
}
