/*
 * Saved view options for a kline chart: whether the Y axis is drawn reversed, and the
 * RightRecoveryMode to apply. Until they are set, the defaults are false and the enum's zero
 * value.
 */
using QUABERIX.Common.Models;
namespace QUABERIX.Component.Quote.Common.Persist
{
    public class QuoteKlineChartPersist : IPersist
    {
        private bool reverseYCoordinate;
        private RightRecoveryMode rightRecoveryMode;
        public bool ReverseYCoordinate
        {
            get
            {
                return reverseYCoordinate;
            }
            set
            {
                reverseYCoordinate = value;
            }
        }
        public RightRecoveryMode RightRecoveryMode
        {
            get
            {
                return rightRecoveryMode;
            }
            set
            {
                rightRecoveryMode = value;
            }
        }
    }
}
