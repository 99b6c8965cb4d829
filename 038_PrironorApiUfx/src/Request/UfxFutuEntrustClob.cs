namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货委托
    /// </summary>
    public class UfxFutuEntrustClob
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
        /// 期货代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 期货方向
        /// </summary>
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 有效期类型
        /// </summary>
        public char TimeCondition { get; set; }

        /// <summary>
        /// 成交量类型
        /// </summary>
        public char VolumeCondition { get; set; }

        /// <summary>
        /// 最小成交量
        /// </summary>
        public double FexMinVolume { get; set; }

        /// <summary>
        /// 组合代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 对手交易商代码
        /// </summary>
        public string SecondCode { get; set; }

        /// <summary>
        /// 组合方式
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 平仓价
        /// </summary>
        public double SpringPrice { get; set; }

        /// <summary>
        /// 有效期天数（GTD）
        /// </summary>
        public int ValidDate { get; set; }

        /// <summary>
        /// 合约引用
        /// </summary>
        public string EntrustReference { get; set; }
    }
}
