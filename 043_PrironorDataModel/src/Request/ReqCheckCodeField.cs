/*
 * Holds a request number, exchange type, code and HedgeType char, with no logic.
 */
namespace Prironor.DataModel.Request
{
    public class ReqCheckCodeField
    {
        public int RequestID { get; set; }

        public string ExchangeType { get; set; }

        public string EntrustCode { get; set; }

        public char HedgeType { get; set; }
    }
}
