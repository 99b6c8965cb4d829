using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Immediate reply to a transfer. TransferSerialID is the key that TALBERIAReqQryTransferField uses
    /// later to look the transfer up.
    /// </summary>
    public class TALBERIARspTransferField
    {
        /// <summary>
        /// 转账流水号
        /// </summary>
        public int TransferSerialID { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankID { get; set; }

        /// <summary>
        /// 转账类型
        /// </summary>
        public char TransferType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance { get; set; }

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
