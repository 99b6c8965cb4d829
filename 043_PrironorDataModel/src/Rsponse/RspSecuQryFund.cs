using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspSecuQryFund : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int BranchNo { get; set; }

        public double CurrentBalance { get; set; }

        public double EnableBalance { get; set; }

        public double EntrustBuyBalance { get; set; }

        public double FetchBalance { get; set; }

        public double FrozenBalance { get; set; }

        public double FundBalance { get; set; }

        public double MarketValue { get; set; }

        public string MoneyType { get; set; }

        public string PositionStr { get; set; }

        public string PtinvestAccount { get; set; }

        public double RealBuyBalance { get; set; }

        public double SumIncome { get; set; }

        public double TotalAsset { get; set; }

        public string TradeUnit { get; set; }

        public double UnFrozenBalance { get; set; }
    }
}
