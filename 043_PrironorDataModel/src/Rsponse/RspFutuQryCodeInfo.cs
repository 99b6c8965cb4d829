namespace Prironor.DataModel.Rsponse
{
    public class RspFutuQryCodeInfo
    {
        public string ExchangeType { get; set; }

        public string FutuCode { get; set; }
    }
}
