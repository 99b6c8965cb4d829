using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Business.Command
{
    /// <summary>
    /// 篮子撤单: the trade API has no basket cancel, so each order of the basket is withdrawn
    /// through the account of its trade unit; the outcome is published as one RspBasketWithdraw.
    /// </summary>
    public static class ClientServiceExtend
    {
        public static void BasketWithdraw(this ClientService service, ReqBasketWithdraw req)
        {
            var rsp = new RspBasketWithdraw();
            foreach (EntrustParam ep in req.EntrustClob)
            {
                var withdraw = new ReqWithdrawField
                {
                    EntrustNo = ep.EntrustNo,
                    ExchangeType = ep.ExchangeType,
                    EntrustReference = ep.EntrustReference
                };
                if (!service.Withdraw(withdraw, service.GetUserBaseByStrAcount(ep.TradeUnit)))
                {
                    rsp.ErrorNo = -1;
                    rsp.ErrorInfo += ep.EntrustNo + ",";
                }
            }
            UcfContext.EventAggregator.Publish(rsp, false);
        }
    }
}
