using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 银行间固息现券基本信息(产品统计)
    /// </summary>
    [Serializable]
    public class BankHQCBTProductStaticsSnapshot : QuoteCode
    {
        public string TransTime { get; set; }
        public string Symbol { get; set; }
        public double PreClosPrc { get; set; }
        public double PreAvgPrc { get; set; }
        public double OpenPrice { get; set; }
        public double LastPrice { get; set; }
        public double HighPrice { get; set; }
        public double LowPrice { get; set; }
        public double ClosePrice { get; set; }
        public double AvgPrice { get; set; }
        public double Balance { get; set; }
        public double Dif { get; set; }
        public double PreYld { get; set; }
        public double AvgPrcYld { get; set; }
        public double OpenYld { get; set; }
        public double LastYld { get; set; }
        public double HighestYld { get; set; }
        public double LowestYld { get; set; }
        public double CloseYld { get; set; }
        public double PreAvgYld { get; set; }
    }
}
