using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.KLines
{
    /// <summary>
    /// Candlestick query for one contract, passed as an IRequest. It carries both a Count and a
    /// begin and end date and time, so a query can be bounded either way. Direction picks which
    /// side of the anchor point to read. IsForceRefresh asks for fresh data rather than any held
    /// copy.
    /// </summary>
    public class ReqKLineField : IRequest
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 市场类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 数目
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public int BeginTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public int EndTime { get; set; }

        /// <summary>
        /// 交易周期
        /// </summary>
        public KLinePeriod KLinePeriod { get; set; }

        /// <summary>
        /// K线模式：全部、真实交易日、交易时间
        /// </summary>
        public KLineMode KLineMode { get; set; }

        /// <summary>
        /// 方向：定位点左右
        /// </summary>
        public KLineDirection Direction { get; set; }

        /// <summary>
        /// 是否强制刷新
        /// </summary>
        public bool IsForceRefresh { get; set; }
    }
}
