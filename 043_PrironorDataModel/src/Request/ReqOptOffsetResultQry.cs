namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 期权平仓结果查询     
    /// </summary>
    public class ReqOptOffsetResultQry
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 交易品种类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 交易品种代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum;

        /// <summary>
        /// 持仓标识
        /// </summary>
        public string PositionStr { get; set; }
    }
}
