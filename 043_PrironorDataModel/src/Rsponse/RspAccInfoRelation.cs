using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspAccInfoRelation : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public char AccessPlatType { get; set; }

        public string AccountName { get; set; }

        public char AssetProp { get; set; }

        public int BranchNo { get; set; }

        public string BrokerId { get; set; }

        public string ClientName { get; set; }

        public string CombiName { get; set; }

        public string CompanyName { get; set; }

        public string FundAccount { get; set; }

        public string OperatorNo { get; set; }

        public string Password { get; set; }

        public string PositionStr { get; set; }

        public string ProdAccount { get; set; }

        public string ProductName { get; set; }

        public string PtcombiNo { get; set; }

        public char PtunitStatus { get; set; }

        public string ServiceConfigIP { get; set; }

        public int SubsysId { get; set; }

        public string TraderId { get; set; }

        public string TraderName { get; set; }
    }
}
