/*
 * Holds one market's threshold amount, position amount and status values as plain settable
 * properties.
 */
namespace QUABERIX.Common.Models
{
    public class RemainAmountSnapshot
    {
        public int MarketNo { get; set; }
        public string MarketCode { get; set; }
        public decimal ThresholdAmount { get; set; }
        public decimal PosAmount { get; set; }
        /// <summary>
        /// Neither status is validated here, so any int or string is accepted.
        /// </summary>
        public int AmountStatus { get; set; }
        public string TradeStatus { get; set; }
    }
}
