using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Bank balance request; it needs both the fund and the bank password.
    /// </summary>
    public class TALBERIAReqQueryBankBalanceField
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankID { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        public string FundPassword { get; set; }

        /// <summary>
        /// 银行密码
        /// </summary>
        public string BankPassword { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }
}
