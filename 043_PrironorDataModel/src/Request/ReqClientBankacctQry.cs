/*
 * Holds a request number with MoneyType and BankNo strings, all unvalidated.
 */
namespace Prironor.DataModel.Request
{
    public class ReqClientBankacctQry
    {
        public int RequestID { get; set; }

        public string MoneyType { get; set; }

        public string BankNo { get; set; }
    }
}
