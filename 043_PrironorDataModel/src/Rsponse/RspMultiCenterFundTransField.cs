using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspMultiCenterFundTransField : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public string AccountID { get; set; }

        public char CurrencyID { get; set; }

        public int LocalTransferSerialID { get; set; }

        public double OccurBalance { get; set; }

        public int OppositeTransferSerialID { get; set; }

        public char TransDirection { get; set; }
    }
}
