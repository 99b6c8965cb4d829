namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class OrderInsertBAndSVM
    {
        /// <summary>
        /// 委托回报日志: 结果, 委托, 合约, 说明, 委托号或错误信息
        /// </summary>
        private const string LOG_TEMPLATE = "{0}{1}{2}，{3}{4}";

        /// <summary>
        /// 委托日志: 账户, 委托, 合约, 买卖, 开平, 投保, 移仓
        /// </summary>
        private const string GET_LOG_TEMPLATE = "{0} {1} {2} {3} {4} {5} {6}";

        /// <summary>
        /// 委托日志的一项: 名称, 值
        /// </summary>
        private const string ENTRUST_TEMPLATE = " {0}:{1}";
    }
}
