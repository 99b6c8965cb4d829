namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史实时持仓查询
    /// </summary>
    public class ReqHisRealtime
    {        
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public int StartDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 股东账号/期货账号
        /// </summary>
        public string StockAccount { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 排序方向
        /// </summary>
        public string SortDirection { get; set; }

        /// <summary>
        /// 定位字符
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }
    }
}
