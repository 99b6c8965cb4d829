namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 认购入参
    /// </summary>
    public class SubscribeParameter
{
        /// <summary>
        /// 操作分支
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 电脑物理站
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// Carries the password as plain text with no masking or clearing, so it stays readable for
        /// as long as the object lives.
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 发行方式
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 自主经营操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
    }
}
