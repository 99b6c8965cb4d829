using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspEntrust : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public string ArbitCode { get; set; }

        public int BatchNo { get; set; }

        public string BrokerId { get; set; }

        public string CombPositionID { get; set; }

        public string CombiNo { get; set; }

        public int DirectNo { get; set; }

        public int EntrustAmount { get; set; }

        public char EntrustBs { get; set; }

        public string EntrustCode { get; set; }

        public char EntrustKp { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustOccasion { get; set; }

        public double EntrustPrice { get; set; }

        public string EntrustReference { get; set; }

        public char EntrustStatus { get; set; }

        public int EntrustTime { get; set; }

        public string ExchangeType { get; set; }

        public string FundAccount { get; set; }

        public char HedgeType { get; set; }

        public int InitDate { get; set; }

        public int NewEntrustNo { get; set; }

        public string OperatorNo { get; set; }

        public string OrderId { get; set; }

        public string OrigOrderId { get; set; }

        public string ProdAccount { get; set; }

        public int ReportNo { get; set; }

        public RiskEntrust RiskEntrust { get; set; }

        public string SeatNo { get; set; }

        public string SecondCode { get; set; }

        public int SessionNo { get; set; }

        public string StpOrderRef { get; set; }

        public string TraderId { get; set; }

        public char WeaveType { get; set; }

        public char WithdrawReason { get; set; }
    }
}
