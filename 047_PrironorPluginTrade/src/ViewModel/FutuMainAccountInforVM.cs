/*
 * Supplies the futures main-account form of the fund view model. Init detaches and then reattaches
 * the receive handler to the main-account fund notification, so calling it more than once leaves
 * one subscription. GetBalance ignores the user it is given and returns the main-account fund list
 * from the client service.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System.Collections.Generic;
using System.Windows;

namespace Prironor.Plugin.Trade.ViewModel {
    partial class FutuMainAccountInforVM : FundViewModel
    {
        protected override void Init()
        {
            ClientService.GetInstance().RspFutuQryMainAccountFundNotify -= RspFutuQryMainAccountFundNotifyRecv;
            ClientService.GetInstance().RspFutuQryMainAccountFundNotify += RspFutuQryMainAccountFundNotifyRecv;
        }

        protected override List<RspFutuQryFund> GetBalance(UserBase userBase)
        {
            return ClientService.GetInstance().GetFutuMainAccountFundInfo();
        }
    }
}
