/*
 * Holds the six bounds of a tick filter as decimals: a start and an end each for price, amount and
 * time, where times are HHmmss digits read as a number. Because this is a struct, a default
 * instance has every bound at zero, so the filter popup writes decimal.MaxValue into open ends
 * itself instead of relying on defaults.
 */
namespace QUABERIX.Component.Quote
{
    internal struct QuaberixQuoteTickFilterConditionArgs
    {
        private decimal transactionStartPrice;
        private decimal transactionEndPrice;
        private decimal transactionStartAmount;
        private decimal transactionEndAmount;
        private decimal tickStartTime;
        private decimal tickEndTime;

        public decimal TransactionStartPrice
        {
            get { return transactionStartPrice; }
            set { transactionStartPrice = value; }
        }

        public decimal TransactionEndPrice
        {
            get { return transactionEndPrice; }
            set { transactionEndPrice = value; }
        }

        public decimal TransactionStartAmount
        {
            get { return transactionStartAmount; }
            set { transactionStartAmount = value; }
        }

        public decimal TransactionEndAmount
        {
            get { return transactionEndAmount; }
            set { transactionEndAmount = value; }
        }

        public decimal TickStartTime
        {
            get { return tickStartTime; }
            set { tickStartTime = value; }
        }

        public decimal TickEndTime
        {
            get { return tickEndTime; }
            set { tickEndTime = value; }
        }
    }
}
