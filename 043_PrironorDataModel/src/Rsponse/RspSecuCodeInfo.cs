namespace Prironor.DataModel.Rsponse
{
    public class RspSecuCodeInfo
    {
        public string ExchangeType { get; set; }

        public string StockCode { get; set; }
    }
}
