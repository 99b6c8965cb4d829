/*
 * Holds one monitoring hit for a product: the watched field, the direction and threshold, the
 * snapshot value and the price context, all as plain, unchecked settable properties.
 */
namespace QUABERIX.Common.Models
{
    public class MonitoringSignal
    {
        public string ProdCode { get; set; }

        public string ProdName { get; set; }

        public string MarketCode { get; set; }

        public int StareField { get; set; }

        public StareDirection Direction { get; set; }

        public long StareValue { get; set; }

        public string StareUserData { get; set; }

        public long SnapValue { get; set; }

        public decimal LastPrice { get; set; }

        public decimal ChangePct { get; set; }

        public int Time { get; set; }
    }
}
