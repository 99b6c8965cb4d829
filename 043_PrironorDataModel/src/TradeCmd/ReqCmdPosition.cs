namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// 查询策略持仓
    /// </summary>
    public class ReqCmdPosition
    {
        /// <summary>
        /// 起始日期
        /// </summary>
        public int BeginDate;
        /// <summary>
        /// 截至日期
        /// </summary>
        public int EndDate;
    }
}
