/*
 * Request holding only an exchange code string, no other field.
 */
namespace OBVITIX
{
    public class TALBERIAReqQryCoveredShortField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID { get; set; }
    }
}
