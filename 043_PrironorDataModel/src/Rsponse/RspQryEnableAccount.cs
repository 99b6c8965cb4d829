using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspQryEnableAccount : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountName { get; set; }

        public char AssetProp { get; set; }

        public int BranchNo { get; set; }

        public string ClientName { get; set; }

        public string FundAccout { get; set; }

        public int OpenDate { get; set; }

        public string ProdAccount { get; set; }

        public string ProdManager { get; set; }

        public string ProductName { get; set; }

        public char PtQuickFlag { get; set; }

        public char PtUnitStatus { get; set; }

        public string PtinvestAccount { get; set; }

        public char TradeFlag { get; set; }
    }
}
