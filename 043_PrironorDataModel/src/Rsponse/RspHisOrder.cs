using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspHisOrder : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public int AmountPerHand { get; set; }

        public string ArbitCode { get; set; }

        public int BatchNo { get; set; }

        public string BrokerId { get; set; }

        public int BusinessAmount { get; set; }

        public double BusinessBalance { get; set; }

        public int ClearDate { get; set; }

        public string ClientName { get; set; }

        public string Code { get; set; }

        public string CombPositionID { get; set; }

        public string CombiNo { get; set; }

        public string ConfirmId { get; set; }

        public double CurrEntrustFare { get; set; }

        public double CurrEntrustMargin { get; set; }

        public int EntrustAmount { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustNo { get; set; }

        public double EntrustPrice { get; set; }

        public string EntrustProp { get; set; }

        public char EntrustStatus { get; set; }

        public int EntrustTime { get; set; }

        public char EntrustType { get; set; }

        public string ErrorMessage { get; set; }

        public string ExchageType { get; set; }

        public double ExercisePrice { get; set; }

        public int FexMinVolume { get; set; }

        public char FoptType { get; set; }

        public char ForcedropReason { get; set; }

        public string FundAccount { get; set; }

        public char FutuProductType { get; set; }

        public string FuturesAccount { get; set; }

        public char FuturesDirection { get; set; }

        public char HedgeType { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public string PositionStr { get; set; }

        public string ProdAccount { get; set; }

        public int ReportTime { get; set; }

        public string SecondCode { get; set; }

        public double SpringPrice { get; set; }

        public char TimeCondition { get; set; }

        public string TraderId { get; set; }

        public string UnderlyingCode { get; set; }

        public int ValidDate { get; set; }

        public char VolumeCondition { get; set; }

        public char WeaveType { get; set; }

        public int WithdrawAmount { get; set; }
    }
}
