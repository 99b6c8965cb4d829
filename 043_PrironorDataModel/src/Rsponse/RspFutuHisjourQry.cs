using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFutuHisjourQry : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int BusinessFlag { get; set; }

        public string BusinessName { get; set; }

        public int InitDate { get; set; }

        public string MoneyType { get; set; }

        public double OccurBalance { get; set; }

        public string PositionStr { get; set; }

        public double PostBalance { get; set; }

        public string Remark { get; set; }

        public int SerialNo { get; set; }
    }
}
