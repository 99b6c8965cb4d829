/*
 * Request filter of exchange code, contract code and position type; attributes on the position
 * type accessors mark it for marshalling as a two-byte unsigned value.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    public class TALBERIAReqQryExerciseAssignField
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
        /// 持仓类型
        /// 本域为空时查询持仓，放弃行权查询结果
        /// </summary>
        public char PositionType { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }
}
