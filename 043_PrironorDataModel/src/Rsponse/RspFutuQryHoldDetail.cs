using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFutuQryHoldDetail : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public double AmountPerHand { get; set; }

        public string ArbitholdId { get; set; }

        public int BeginAmount { get; set; }

        public double BeginExchHoldMargin { get; set; }

        public double BeginHoldMargin { get; set; }

        public int BranchNo { get; set; }

        public string BrokerId { get; set; }

        public int BusinessAmount { get; set; }

        public string BusinessId { get; set; }

        public int CurrentAmount { get; set; }

        public char DeliverFlag { get; set; }

        public int DropAmount { get; set; }

        public double DropBalance { get; set; }

        public double DropIncome { get; set; }

        public char EntrustBs { get; set; }

        public int EntrustDate { get; set; }

        public double ExchHoldMargin { get; set; }

        public double ExchMarginPerHand { get; set; }

        public string ExchangeType { get; set; }

        public double ExercisePrice { get; set; }

        public char FoptType { get; set; }

        public string FundAccount { get; set; }

        public string FutuCode { get; set; }

        public double FutuCurHoldBalance { get; set; }

        public double FutuHoldAvgCostPrice { get; set; }

        public double FutuHoldBalance { get; set; }

        public char FutuIsClosed { get; set; }

        public double FutuMtmPl { get; set; }

        public int FutuOpenAmoutn { get; set; }

        public double FutuOpenAvgPrice { get; set; }

        public int FutuOpenMarketDate { get; set; }

        public double FutuOpenPl { get; set; }

        public double FutuOpenPrice { get; set; }

        public int FutuOperateDate { get; set; }

        public char FutuProductType { get; set; }

        public string FutucodeType { get; set; }

        public int FutulegNo { get; set; }

        public string FuturesAccount { get; set; }

        public double FuturesLastPrice { get; set; }

        public char HedgeType { get; set; }

        public double HoldIncome { get; set; }

        public double HoldIncomeFloat { get; set; }

        public double HoldMargin { get; set; }

        public double MarginPerHand { get; set; }

        public int MatchSortId { get; set; }

        public string MoneyType { get; set; }

        public double OldUnfrozenExchMargin { get; set; }

        public double OldUnfrozenMargin { get; set; }

        public int OpenDate { get; set; }

        public string PositionStr { get; set; }

        public double PreDropAmount { get; set; }

        public string ProdAccount { get; set; }

        public double RealExchOpenMargin { get; set; }

        public double RealHoldIncome { get; set; }

        public double RealHoldIncomeFloat { get; set; }

        public double RealOpenMargin { get; set; }

        public double RealUnfrozenExchMargin { get; set; }

        public double RealUnfrozenMargin { get; set; }

        public int SerialNo { get; set; }

        public double SquarePrice { get; set; }

        public string TraderId { get; set; }

        public string UnderlyingCode { get; set; }

        public Prironor.DataModel.Common.UserBase User { get; set; }
    }
}
