namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 每条成交记录所对应的成交纪录标识
    /// </summary>
    public enum TranscationFlag
    {
        /// <summary>
        /// 0-成交
        /// </summary>
        NormalDeal = 0x00,

        /// <summary>
        /// 1-成交回档
        /// </summary>
        WithdrawDeal = 0x01
    }  
}
