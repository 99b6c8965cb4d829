using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class PushOrderRtn : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public string AlgoOrdid { get; set; }

        public double AmountPerHand { get; set; }

        public string ArbitCode { get; set; }

        public int BatchNo { get; set; }

        public int Batch_no { get; set; }

        public int BranchNo { get; set; }

        public string BrokerId { get; set; }

        public int BusinessAmount { get; set; }

        public double BusinessBalance { get; set; }

        public double BusinessPrice { get; set; }

        public int ClientGroup { get; set; }

        public string Code { get; set; }

        public string CodeName { get; set; }

        public string CombPositionID { get; set; }

        public string CombiNo { get; set; }

        public string Combi_no { get; set; }

        public string ConfirmId { get; set; }

        public int CurrDate { get; set; }

        public double CurrEntrustFare { get; set; }

        public double CurrEntrustMargin { get; set; }

        public double CurrEntrustPremium { get; set; }

        public double CurrExchEntrustMargin { get; set; }

        public double DeltaEntrustFare { get; set; }

        public double DeltaEntrustMargin { get; set; }

        public double DeltaEntrustPremium { get; set; }

        public int DirectNo { get; set; }

        public int EntrustAmount { get; set; }

        public char EntrustBs { get; set; }

        public double EntrustFare { get; set; }

        public double EntrustMargin { get; set; }

        public int EntrustNo { get; set; }

        public string EntrustOccasion { get; set; }

        public double EntrustPrice { get; set; }

        public double EntrustPrice2 { get; set; }

        public string EntrustProp { get; set; }

        public string EntrustReference { get; set; }

        public char EntrustStatus { get; set; }

        public int EntrustTime { get; set; }

        public char EntrustType { get; set; }

        public int Entrust_serial_no { get; set; }

        public string ErrorMessage { get; set; }

        public double ExchEntrustMargin { get; set; }

        public string ExchangeType { get; set; }

        public int FeedbackTime { get; set; }

        public int FexMinVolume { get; set; }

        public string FirmId { get; set; }

        public char ForcedropReason { get; set; }

        public string FundAccount { get; set; }

        public string FuturesAccount { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }

        public int InitDate { get; set; }

        public int IssueType { get; set; }

        public string MoneyType { get; set; }

        public string OperatorNo { get; set; }

        public int OrderCommand { get; set; }

        public char OrganProp { get; set; }

        public int OrigEntrustNo { get; set; }

        public string PositionStr { get; set; }

        public string ProdAccount { get; set; }

        public int Pt_session_no { get; set; }

        public string PtinvestAccount { get; set; }

        public char RealMode { get; set; }

        public string ReportAccount { get; set; }

        public string ReportId { get; set; }

        public int ReportNo { get; set; }

        public int ReportTime { get; set; }

        public string SchemeNo { get; set; }

        public string SchemedetailNo { get; set; }

        public string SecondCode { get; set; }

        public int SerialNo { get; set; }

        public int SessionNo { get; set; }

        public double SpringPrice { get; set; }

        public char TimeCondition { get; set; }

        public string TopicName { get; set; }

        public string TopicNmae { get; set; }

        public string TraderId { get; set; }

        public int ValidData { get; set; }

        public char VolumeCondition { get; set; }

        public char WeaveType { get; set; }

        public int WithdrawAmount { get; set; }

        public int WithdrawReason { get; set; }

        public string WithdrawReference { get; set; }
    }
}
