using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspamtQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public double BankCurrentBalance { get; set; }

        public double BankFreezeAsset { get; set; }

        public double BankUseBalance { get; set; }

        public int BranchNo { get; set; }

        public string FundAccount { get; set; }

        public char FutuAccountStatus { get; set; }

        public char FutuClientStatus { get; set; }

        public string MoneyType { get; set; }

        public double SecuCurrentBalance { get; set; }

        public double SecuFreezeAsset { get; set; }

        public double SecuTotalAsset { get; set; }

        public double SecuTotalProfit { get; set; }

        public int SerialNo { get; set; }

        public string TotalFundAvailable { get; set; }

        public double TransprofitFare { get; set; }
    }
}
