namespace OBVITIX
{
    /// <summary>
    /// Cross-centre transfer reply. Unlike the other transfer records, currency and direction are
    /// sbyte rather than char. It holds the serial number on both the incoming and the outgoing
    /// side.
    /// </summary>
    public class TALBERIARspMultiCentreFundTransField
    {
        /// <summary>
        /// 账户
        /// </summary>
        public string AccountID { get; set; }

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

        /// <summary>
        /// 转入转账流水号
        /// </summary>
        public int LocalTransferSerialID { get; set; }

        /// <summary>
        /// 转出转账流水号
        /// </summary>
        public int OppositeTransferSerialID { get; set; }
    }
}
