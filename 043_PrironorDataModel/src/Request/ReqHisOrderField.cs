namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托查询请求
    /// </summary>
    public class ReqHisOrderField
    {
        
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestId { get; set; }


        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        
        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection { get; set; }

        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }   
        
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }       

        /// <summary>
        /// 定位字符
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { get; set; }


        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合编号
        /// </summary>
        public string CombiNo { get; set; }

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
