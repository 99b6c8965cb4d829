namespace Prironor.DataModel.Rsponse
{
    public class PushFundTransfer
    {
        public string BusinessName { get; set; }

        public string FundAccount { get; set; }

        public string MoneyType { get; set; }

        public string Occasion { get; set; }

        public double OccurBalance { get; set; }

        public int SerialNo { get; set; }
    }
}
