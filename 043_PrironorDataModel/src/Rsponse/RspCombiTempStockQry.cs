namespace Prironor.DataModel.Rsponse
{
    public class RspCombiTempStockQry
    {
        public int Amount { get; set; }

        public string ExchangeType { get; set; }

        public string ModelCode { get; set; }

        public string StockCode { get; set; }
    }
}
