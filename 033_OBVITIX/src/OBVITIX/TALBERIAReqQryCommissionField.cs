using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Fee query; it can filter by product type as well as by contract and underlying.
    /// </summary>
    public class TALBERIAReqQryCommissionField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
        public char ProductType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID { get; set; }

        /// <summary>
        /// 基础商品代码
        /// </summary>
        public string UnderlyingInstrID { get; set; }
    }
}
