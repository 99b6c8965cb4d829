namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 报单编号请求
    /// </summary>
    public class ReqWithdrawField : ReqLMEStrategyVerify
    {
        /// <summary>
        /// 合规交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 委托代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 确认编号
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// 会话号
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 委托时段
        /// </summary>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 委托引用
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 撤单引用
        /// </summary>
        public string WithdrawReference { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 锁仓标志
        /// </summary>
        public char BatchFlag { get; set; }

        /// <summary>
        /// 自主经营操作员
        /// </summary>
        public string PropAuditOperatorNo { get; set; }

        /// <summary>
        /// 自主经营操作站点
        /// </summary>
        public string PropAuditOpStation { get; set; }

        /// <summary>
        /// 交易员编号
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 柜台子系统Id
        /// </summary>
        public int SubSysId { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string TelePhone { get; set; }
    }
}
