/*
 * Exposes three events through explicit add/remove accessors backed by private delegate fields,
 * and turns a user's business type into an HSQC.Account raised through AccountChanged. The option
 * view models call Test from ReAddAccount when their view loads. ControlClosed and ManualRefreshed
 * are only stored here; nothing in this class raises them.
 */
using HSQC;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.OptionStrategy.ViewModel
{
    /// <summary>
    /// 程序逻辑类，该类无界面
    /// </summary>
    public class IComponentHelper : IHSQCComponentHelper
    {
        /// <summary>
        /// Backing delegates for the three events. Test invokes _accountChanged directly.
        /// </summary>
        private AccoutChangeHandler _accountChanged;
        private ControlCloseHandler _controlClosed;
        private ManualRefreshHandler _manualRefreshed;

        /// <summary>
        /// 账户变更委托，调用方在此绑定处理程序
        /// </summary>
        public event AccoutChangeHandler AccountChanged
        {
            add { _accountChanged += value; }
            remove { _accountChanged -= value; }
        }

        /// <summary>
        /// 控件关闭委托
        /// </summary>
        public event ControlCloseHandler ControlClosed
        {
            add { _controlClosed += value; }
            remove { _controlClosed -= value; }
        }

        /// <summary>
        /// 手动刷新委托
        /// </summary>
        public event ManualRefreshHandler ManualRefreshed
        {
            add { _manualRefreshed += value; }
            remove { _manualRefreshed -= value; }
        }

        /// <summary>
        /// The three ifs are checked independently, and at most one matches: BusiSopt gives Spec,
        /// hedgeOpt gives Hedge, BusiSecu gives Stock. Any other business type raises nothing. With
        /// no subscribers, ?. skips the call. The user must be non-null, because BusiType is read
        /// at once.
        /// </summary>
        public void Test(UserBase user)
        {
            if (user.BusiType == BusiType.BusiSopt)//账户
            {
                _accountChanged?.Invoke(new HSQC.Account() {AccountType = OptionGroupAccountType.Spec, AccountID = user.AccountID, AcountName = user.AccountName});
            }
            if (user.BusiType == BusiType.hedgeOpt)//账户
            {
                _accountChanged?.Invoke(new HSQC.Account() { AccountType = OptionGroupAccountType.Hedge, AccountID = user.AccountID, AcountName = user.AccountName });
            }
            if (user.BusiType == BusiType.BusiSecu)//账户
            {
                _accountChanged?.Invoke(new HSQC.Account() { AccountType = OptionGroupAccountType.Stock, AccountID = user.AccountID, AcountName = user.AccountName });
            }     

        }


    }
}
