using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Margin per account and contract. It gives both a ratio and a fixed amount for each side,
    /// long and short, so the two must not be confused.
    /// </summary>
    public class TALBERIARspQryMarginField
    {
        /// <summary>
        /// 客户账户
        /// </summary>
        public string AccountID { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 基础商品代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }

        /// <summary>
        /// 套保类型
        /// </summary>
        public char HedgeType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 多头保证金率
        /// </summary>
        public double LongMarginRatio { get; set; }
        
        /// <summary>
        /// 多头保证金
        /// </summary>
        public double LongMargin { get; set; }

        /// <summary>
        /// 空头保证金率
        /// </summary>
        public double ShortMarginRatio { get; set; }

        /// <summary>
        /// 空头保证金
        /// </summary>
        public double ShortMargin { get; set; }

    }
}
