using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// 查询银期转账流水请求响应
    /// </summary>
    public class TALBERIARspQryTransferField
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
        /// 银行名称
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// 业务类型
        /// </summary>
        public string BusinessName { get; set; }

        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance { get; set; }

        /// <summary>
        /// 转账后金额
        /// </summary>
        public double PostBalance { get; set; }

        /// <summary>
        /// 发生时间
        /// </summary>
        public int TransferTime { get; set; }

        /// <summary>
        /// 转账状态
        /// </summary>
        public char TransferStatus { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 转账来源
        /// </summary>
        public char TransferSource { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 订单来源日期
        /// </summary>
        public int OrderSourceDate { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        public int TradingDay { get; set; }

        /// <summary>
        /// 转账附言
        /// </summary>
        public string TransferOccasion { get; set; }
    }
}
