namespace Prironor.DataModel.Request
{
    public class EntrustParam
    {
        public int EntrustNo { get; set; }

        public string EntrustReference { get; set; }

        public string ExchangeType { get; set; }

        public string TradeUnit { get; set; }
    }
}
