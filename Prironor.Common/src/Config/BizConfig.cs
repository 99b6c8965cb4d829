namespace Prironor.Common.Config
{
    /// <summary>
    /// 业务参数设置, kept per installation in the BizConfig file under AppConfigs.
    /// </summary>
    public partial class BizConfig : XmlAttributeConfig
    {
        /// <summary>
        /// 下单确认提示
        /// </summary>
        public bool NewOrderPrompt { get; set; } = true;

        /// <summary>
        /// 撤单确认提示
        /// </summary>
        public bool CancelOrderPrompt { get; set; } = true;

        /// <summary>
        /// 组合下单确认提示
        /// </summary>
        public bool CombNewOrderPrompt { get; set; } = true;

        /// <summary>
        /// 快速平仓提示
        /// </summary>
        public bool FastClosePrompt { get; set; } = true;

        /// <summary>
        /// 立即成交风险提示
        /// </summary>
        public bool TradeAtOnceRiskPrompt { get; set; } = true;

        /// <summary>
        /// 立即成交超价跳数
        /// </summary>
        public double TradeAtOnceTick { get; set; }

        /// <summary>
        /// 条件单发送提示
        /// </summary>
        public bool ConditonSendPrompt { get; set; } = true;

        /// <summary>
        /// 对手价下单提示
        /// </summary>
        public bool OpponentPriceOrderPrompt { get; set; } = true;

        /// <summary>
        /// 删除自选行情提示
        /// </summary>
        public bool RemoveSelfHQPrompt { get; set; } = true;

        /// <summary>
        /// 导入持仓提示
        /// </summary>
        public bool ImportHoldsPrompt { get; set; } = true;

        /// <summary>
        /// 双击委托撤单
        /// </summary>
        public bool IsClickWithdraw { get; set; }

        /// <summary>
        /// 双击持仓平仓
        /// </summary>
        public bool IsClickHoldClose { get; set; }

        /// <summary>
        /// 自动撤单
        /// </summary>
        public bool IsAutoWithDraw { get; set; }

        /// <summary>
        /// 委托成功后数量复位
        /// </summary>
        public bool ResetAmountAfterEntrustSucceed { get; set; }

        /// <summary>
        /// 从行情面板带入合约时自动开平
        /// </summary>
        public bool EnableAutoKpWhenCodeFromHqPanel { get; set; } = true;

        /// <summary>
        /// 自动保存组合账户
        /// </summary>
        public bool EnableAutoSaveUserCombAccounts { get; set; }

        /// <summary>
        /// 显示合约汇总 / 成交统计
        /// </summary>
        public bool ContractSummaryDisplay { get; set; }

        public bool TransactionStatisticsyDisplay { get; set; }

        /// <summary>
        /// 有持仓时自动开平方式
        /// </summary>
        public AutoKpTypeInHold AutoKpTypeInHold { get; set; } = AutoKpTypeInHold.FullHold;
    }
}
