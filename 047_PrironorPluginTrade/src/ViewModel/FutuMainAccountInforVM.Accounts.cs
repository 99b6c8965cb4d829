using System;
using System.Linq;
using System.Windows;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    partial class FutuMainAccountInforVM
    {
        /// <summary>
        /// Main-account fund replies: one row per account and money type, whatever user is bound,
        /// as GetBalance lists the main-account funds for every user.
        /// </summary>
        private void RspFutuQryMainAccountFundNotifyRecv(RspFutuQryFund fund, UserBase user)
        {
            if (fund == null || fund.FundAccount == null || this.FundLst == null) return;
            if (this.FundLst.Any(p => p.FundAccount == fund.FundAccount && p.MoneyType == fund.MoneyType)) return;
            Application.Current.Dispatcher.Invoke(new Action(() => this.FundLst.Add(fund)));
        }
    }
}
