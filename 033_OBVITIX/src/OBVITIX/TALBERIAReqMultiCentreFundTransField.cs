namespace OBVITIX
{
    /// <summary>
    /// 两地三中心资金转账请求
    /// </summary>
    public class TALBERIAReqMultiCentreFundTransField
    {
        /// <summary>
        /// 币种
        /// </summary>
        public sbyte CurrencyID { get; set; }

        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance { get; set; }

        /// <summary>
        /// 转账方向
        /// </summary>
        public sbyte TransDirection { get; set; }
    }
}
