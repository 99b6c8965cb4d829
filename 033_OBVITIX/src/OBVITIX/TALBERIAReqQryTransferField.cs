namespace OBVITIX
{
    /// <summary>
    /// Transfer history filter by bank and serial number.
    /// </summary>
    public class TALBERIAReqQryTransferField
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankID { get; set; }

        /// <summary>
        /// 转账流水号
        /// </summary>
        public int TransferSerialID { get; set; }
    }
}
