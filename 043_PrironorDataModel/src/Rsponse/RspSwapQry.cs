using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspSwapQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string Abstract { get; set; }

        public char AllowCancel { get; set; }

        public double AskBalance { get; set; }

        public int CurrDate { get; set; }

        public string FundAccount { get; set; }

        public char FuswapDirectionApply { get; set; }

        public char FuswapFlag { get; set; }

        public char FuswapStatus { get; set; }

        public int FuswapTime { get; set; }

        public char FuswapType { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public double OccurBalance { get; set; }

        public int ReportNo { get; set; }

        public int SerialNo { get; set; }
    }
}
