namespace Prironor.Common.Config
{
    /// <summary>
    /// 组合合约账户设置: the fund account a combination's leg was last entrusted from.
    /// </summary>
    public class CombCodeAccountConfigInfo
    {
        /// <summary>
        /// 组合代码
        /// </summary>
        public string ComCode { get; set; }

        /// <summary>
        /// 腿合约代码
        /// </summary>
        public string Code { get; set; }

        public string FundAccount { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string Oporate { get; set; }
    }
}
