using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspTradeUnit : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string Address { get; set; }

        public char AssetProp { get; set; }

        public int BranchNo { get; set; }

        public string ClientName { get; set; }

        public string FareKindStr { get; set; }

        public char IdKind { get; set; }

        public string IdNo { get; set; }

        public int OpenDate { get; set; }

        public int PasswordUpdate { get; set; }

        public string PtbusinRight { get; set; }

        public char PtunitStatus { get; set; }

        public string Remark { get; set; }

        public string Telephone { get; set; }

        public string TradeUnit { get; set; }

        public string UnitRight { get; set; }

        public int WfriskLevel { get; set; }
    }
}
