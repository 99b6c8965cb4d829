using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspFundDrawer : IRequest, IRspErrorInfo
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        public int Amount { get; set; }

        public char DrawerDirection { get; set; }

        public string FundAccount { get; set; }

        public string MoneyType { get; set; }

        public string OpStation { get; set; }

        public int SerialNo { get; set; }
    }
}
