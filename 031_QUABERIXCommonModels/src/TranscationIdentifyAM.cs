namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 每条成交记录所对应的标志
    /// </summary>
    public enum TranscationIdentifyAM
    {
        /// <summary>
        /// 本方主动成交
        /// </summary>
        TradeIdentify = 0,

        /// <summary>
        /// 对方主动成交
        /// </summary>
        POSMTIdentify = 1
    }
}
