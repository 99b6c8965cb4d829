using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspStrategy : IRspErrorInfo
    {
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int BranchNo { get; set; }

        public string CombiName { get; set; }

        public string CombiNo { get; set; }

        public string OperatorNo { get; set; }

        public string PositionStr { get; set; }

        public string ProductAccount { get; set; }

        public string ProductName { get; set; }

        public string TradeAccount { get; set; }

        public string TraderId { get; set; }
    }
}
