using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Margin rate query by exchange, contract, underlying and hedge type.
    /// </summary>
    public class TALBERIAReqQryMarginField
    {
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

    }
}
