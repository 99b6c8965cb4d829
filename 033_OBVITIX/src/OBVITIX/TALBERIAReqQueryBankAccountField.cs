/*
 * Request pairing a bank code string with a currency char whose accessors are marshalled as
 * two-byte unsigned values.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    public class TALBERIAReqQueryBankAccountField
    {
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankID { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public char CurrencyID { [return: MarshalAs(UnmanagedType.U2)] get; [param: MarshalAs(UnmanagedType.U2)] set; }
    }
}
