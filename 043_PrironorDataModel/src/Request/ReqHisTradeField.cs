namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 成交查询请求
    /// </summary>
    public class ReqHisTradeField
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
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 定位字符
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 经纪人ID
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
    }
}
