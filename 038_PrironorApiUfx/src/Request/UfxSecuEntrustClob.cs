namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 证券委托
    /// </summary>
    public class UfxSecuEntrustClob
    {
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 买卖数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托类别
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 成交保证金属性
        /// </summary>
        public char CashgroupProp { get; set; }

        /// <summary>
        /// 合约引用
        /// </summary>
        public string EntrustReference { get; set; }
    }
}
