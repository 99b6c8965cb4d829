
namespace Prironor.DataModel.TradeCmd
{
    /// <summary>
    /// Request to change the price and amount of one child order of a command.
    /// </summary>
    public class ModifyCmdLegOrder
    {
        /// <summary>
        /// 父指令Id
        /// </summary>
        public string CmdId;
        /// <summary>
        /// 子指令Id
        /// </summary>
        public string ChildCmdId;
        /// <summary>
        /// SessionNo and EntrustRef together pick out the order to change.
        /// </summary>
        public int SessionNo;
        /// <summary>
        /// 一键下单报单编号
        /// </summary>
        public string EntrustRef;
        public double Price;
        public double Amount;
    }
}
