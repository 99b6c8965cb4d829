namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Values are fixed codes and not contiguous, so do not renumber them or assume ordering.
    /// Nothing is defined between 0x3A and 0x50 or at 0x52, and casting such an integer gives an
    /// unnamed value. Some modes are marked as unsupported by one exchange, so check before
    /// offering them.
    /// </summary>
    public enum OptPriceType
    {
        /// <summary>
        /// 限价
        /// </summary>
        PRICETYPE_FIXED = 0x30,

        /// <summary>
        /// 对手价
        /// </summary>
        PRICETYPE_OPP = 0x31,

        /// <summary>
        /// 排队价
        /// </summary>
        PRICETYPE_QUEUE = 0x32,

        /// <summary>
        /// 市价转限价 (郑商所不支持)
        /// </summary>
        PRICETYPE_MKT2LIMT = 0x33,

        /// <summary>
        /// 市价即成剩撤
        /// </summary>
        PRICETYPE_1MKTFAK = 0x34,

        /// <summary>
        /// 市价即成剩转
        /// </summary>
        PRICETYPE_1MKTFOK = 0x35,

        /// <summary>
        /// 五档市价即成剩撤 (郑商所不支持)
        /// </summary>
        PRICETYPE_2MKTFOK = 0x36,

        /// <summary>
        /// 限价即成剩撤
        /// </summary>
        PRICETYPE_2MKTFAK = 0x37,

        /// <summary>
        /// 五档市价即成剩撤 (郑商所不支持)
        /// </summary>
        PRICETYPE_2MKT5FAK = 0x38,

        /// <summary>
        /// 五档市价转限价 (郑商所不支持)
        /// </summary>
        PRICETYPE_2MKTSELFLIMT = 0x39,

        /// <summary>
        /// 本方最优即成剩转
        /// </summary>
        PRICETYPE_2OPPOPTIMAL = 0x51,

        /// <summary>
        /// 本方最优即成剩撤
        /// </summary>
        PRICETYPE_2SELFOPTIMAL = 0x53
    }
}
