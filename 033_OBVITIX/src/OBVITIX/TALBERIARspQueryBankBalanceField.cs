/*
 * Reply holding an integer transfer serial number and a currency char, the char marshalled as a
 * two-byte unsigned value.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    public class TALBERIARspQueryBankBalanceField
    {
        /// <summary>
        /// 转账流水号
        /// </summary>
        public int TransferSerialID { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }
}
