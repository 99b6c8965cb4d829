#region Using


using QUABERIX.Core.Python;

#endregion

namespace QUABERIX.Engine.BackTesting.Fly
{
    /// <summary>
    /// 股票交易品种历史数据代码参数
    /// </summary>
    public class HistoryQuoteCodeInfo : ISupportPyDict
    {
        /// <summary>
        /// 代码
        /// </summary>
        [PyProperty("code")]
        public string Code { get; set; }

        /// <summary>
        /// 市场
        /// </summary>
        [PyProperty("market")]
        public string Market { get; set; }

        /// <summary>
        /// 行情频率
        /// </summary>
        [PyProperty("frequency")]
        public QuoteFrequency Frequency { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        [PyProperty("startDate")]
        public int StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        [PyProperty("endDate")]
        public int EndDate { get; set; }
    }
}
