/*
 * Groups an order's account, code, price, flag and OrderCommand fields into one mutable object
 * with no validation or logic of its own; the using directive supplies the OrderCommand type.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request
{
    public class ReqCheckAmountField
    {
        public string FundAccount { get; set; }

        public string TraderId { get; set; }

        public string BrokerId { get; set; }

        public string ExchangeType { get; set; }

        public string EntrustCode { get; set; }

        /// <summary>
        /// The single-char flag properties default to '\0' and the strings to null when a caller
        /// leaves them unset.
        /// </summary>
        public char EntrustBs { get; set; }

        public char EntrustKp { get; set; }

        public char HedgeType { get; set; }

        public char AccessPlatType { get; set; }

        public double EntrustPrice { get; set; }

        public string EntrustProp { get; set; }

        public int RequestID { get; set; }

        public OrderCommand OrderCommand { get; set; }

        public string CombPositionID { get; set; }

        public char OrganProp { get; set; }

        public char EntrustType { get; set; }

        public char CashgroupProp { get; set; }
    }
}
