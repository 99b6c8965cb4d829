using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspOptOffsetSerialQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int EntrustAmount { get; set; }

        public int EntrustNo { get; set; }

        public char EntrustStatus { get; set; }

        public string ErrorMessage { get; set; }

        public string FundAccount { get; set; }

        public string FutuCode { get; set; }

        public string FutuExchType { get; set; }

        public char OffsetActionType { get; set; }

        public char OffsetType { get; set; }
    }
}
