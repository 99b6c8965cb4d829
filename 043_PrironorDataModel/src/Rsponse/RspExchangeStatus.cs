namespace Prironor.DataModel.Rsponse
{
    public class RspExchangeStatus
    {
        public string Code { get; set; }

        public string CodeType { get; set; }

        public char EnTradeFlag { get; set; }

        public char ExchStatus { get; set; }

        public string ExchangeType { get; set; }

        public char ProductType { get; set; }

        public char ReportFlag { get; set; }
    }
}
