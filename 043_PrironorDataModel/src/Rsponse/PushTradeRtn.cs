using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class PushTradeRtn : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public double AmountPerHand { get; set; }

        public string ArbitCode { get; set; }

        public int BatchNo { get; set; }

        public int BranchNo { get; set; }

        public string BrokerId { get; set; }

        public int BusinessAmount { get; set; }

        public double BusinessAmountTot { get; set; }

        public double BusinessBalance { get; set; }

        public double BusinessFare { get; set; }

        public string BusinessId { get; set; }

        public double BusinessMargin { get; set; }

        public int BusinessNo { get; set; }

        public double BusinessPrice { get; set; }

        public int BusinessSerialNo { get; set; }

        public int BusinessTime { get; set; }

        public double ClearBalance { get; set; }

        public int ClientGroup { get; set; }

        public string Code { get; set; }

        public string CodeName { get; set; }

        public string CodeType { get; set; }

        public string CombPositionID { get; set; }

        public string CombiNo { get; set; }

        public string ConfirmId { get; set; }

        public int CurrDate { get; set; }

        public int CurrTime { get; set; }

        public double DeltaBusinessFare { get; set; }

        public double DeltaDropIncome { get; set; }

        public double DeltaDropIncomeFloat { get; set; }

        public double DeltaEntrustFare { get; set; }

        public double DeltaEntrustMargin { get; set; }

        public double DeltaEntrustPremium { get; set; }

        public double DeltaHoldMargin { get; set; }

        public double DeltaPremium { get; set; }

        public int EntrustAmount { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustOccasion { get; set; }

        public double EntrustPrice { get; set; }

        public string EntrustProp { get; set; }

        public string EntrustReference { get; set; }

        public int EntrustSerialNo { get; set; }

        public char EntrustStatus { get; set; }

        public char EntrustType { get; set; }

        public string ExchangeType { get; set; }

        public string ExternCode { get; set; }

        public string FirmId { get; set; }

        public char ForcedropReason { get; set; }

        public string FundAccount { get; set; }

        public double FutuEntrustPrice2 { get; set; }

        public string FuturesAccount { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }

        public int InitDate { get; set; }

        public int IssueType { get; set; }

        public int JoinInitDate { get; set; }

        public string MoneyType { get; set; }

        public char OfFlag { get; set; }

        public string OperatorNo { get; set; }

        public string OrderId { get; set; }

        public char OrganProp { get; set; }

        public string OrigOrderId { get; set; }

        public string PositionStr { get; set; }

        public string ProdAccount { get; set; }

        public string PtinvestAccount { get; set; }

        public char RealStatus { get; set; }

        public char RealType { get; set; }

        public int RecordNo { get; set; }

        public string ReportAccount { get; set; }

        public char ReportBs { get; set; }

        public string ReportId { get; set; }

        public int ReportNo { get; set; }

        public string ReportSeat { get; set; }

        public int ReportTime { get; set; }

        public int SerialNo { get; set; }

        public int SessionNo { get; set; }

        public string TopicName { get; set; }

        public string TraderId { get; set; }

        public int WithdrawAmount { get; set; }
    }
}
