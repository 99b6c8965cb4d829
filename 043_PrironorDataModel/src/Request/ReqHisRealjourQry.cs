namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 历史实时流水查询
    /// </summary>
    public class ReqHisRealjourQry
    {       
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }


        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }


        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期货账号
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位字符
        /// </summary>
        public string PositionStr { get; set; }        
    }
}
