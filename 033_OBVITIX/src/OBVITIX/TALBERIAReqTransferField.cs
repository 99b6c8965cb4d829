using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Bank and futures transfer request. It carries both the fund password and the bank password
    /// as plain strings, so instances should not be logged. TransferType selects the direction of
    /// the move, and OccurBalance is the amount.
    /// </summary>
    public class TALBERIAReqTransferField
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankID { get; set; }

        /// <summary>
        /// 转账类型
        /// </summary>
        public char TransferType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 转账金额
        /// </summary>
        public double OccurBalance { get; set; }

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

        /// <summary>
        /// 转账附言
        /// </summary>
        public string TransferOccasion { get; set; }
    }
}
