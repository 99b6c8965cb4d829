/*
 * Holds an exchange ID and an instrument ID as a pair of settable strings.
 */
namespace Prironor.DataModel.Hq.Request
{
    public class ReqDepthMarketDataField
    {
        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }
}
