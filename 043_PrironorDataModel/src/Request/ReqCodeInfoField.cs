/*
 * Bundles a code, exchange and stock type, two ints, a position string and a QueryType char,
 * unvalidated.
 */
namespace Prironor.DataModel.Request
{
    public class ReqCodeInfoField
    {
        public string Code { get; set; }

        public string ExchangeType { get; set; }

        /// <summary>
        /// RequestNum and ActionIn default to zero, and the strings to null, when unset.
        /// </summary>
        public int RequestNum { get; set; }

        public string PositionStr { get; set; }

        public int RequestID { get; set; }

        public string StockType { get; set; }

        public int ActionIn { get; set; }

        public char QueryType { get; set; }
    }
}
