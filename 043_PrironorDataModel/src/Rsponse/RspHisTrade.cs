using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspHisTrade : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public int AmountPerHand { get; set; }

        public string BrokerId { get; set; }

        public int BusinessAmount { get; set; }

        public double BusinessFare { get; set; }

        public string BusinessId { get; set; }

        public double BusinessPrice { get; set; }

        public int BusinessTime { get; set; }

        public int ClearDate { get; set; }

        public string Code { get; set; }

        public string CombPositionID { get; set; }

        public string CombiNo { get; set; }

        public double DropIncome { get; set; }

        public double DropIncomeFloat { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustNo { get; set; }

        public string ExchangeType { get; set; }

        public double ExercisePrice { get; set; }

        public char FoptType { get; set; }

        public string FundAccount { get; set; }

        public char FutuProductType { get; set; }

        public string FuturesAccount { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public string PositionStr { get; set; }

        public string ProdAccount { get; set; }

        public int SerialNo { get; set; }

        public string TraderId { get; set; }

        public string UnderlyingCode { get; set; }
    }
}
