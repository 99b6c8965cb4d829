using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspOptOffsetSet : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int EntrustAmount { get; set; }

        public string FundAccount { get; set; }

        public string FutuCode { get; set; }

        public string FutuExchType { get; set; }

        public char OffsetType { get; set; }
    }
}
