namespace Prironor.DataModel.Request
{
    public class ReqCheckAmount
    {
        public int EntrustAmount { get; set; }

        public char EntrustBs { get; set; }

        public string EntrustCode { get; set; }

        public char EntrustKp { get; set; }

        public string EntrustMode { get; set; }

        public double EntrustPrice { get; set; }

        public string ExchangeType { get; set; }

        public char FrozenReason { get; set; }

        public char Hedge { get; set; }

        public string OpenLevel { get; set; }
    }
}
