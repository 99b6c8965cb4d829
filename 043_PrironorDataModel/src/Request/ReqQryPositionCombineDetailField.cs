namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询组合持仓明细请求
    /// </summary>
    public class ReqQryPositionCombineDetailField
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
    }
}
