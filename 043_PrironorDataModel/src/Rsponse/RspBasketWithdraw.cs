using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    public class RspBasketWithdraw : IRspErrorInfo
    {
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }
    }
}
