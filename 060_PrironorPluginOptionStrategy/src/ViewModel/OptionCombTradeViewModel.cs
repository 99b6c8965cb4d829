/*
 * View model for the combination-trade view, with the same structure as the arbitrage one. On
 * construction it reads the current user, builds an OptionAdapter from it, sets that adapter as
 * the data API on HSQCContext.EntrustData, and adds a Spec, Hedge or Stock account depending on
 * BusiType. ReAddAccount re-announces the current user's account through the component helper's
 * AccountChanged event.
 */
using HSQC;
using HSQC.DataCenter;
using Prironor.Plugins.OptionStrategy.Converts;
using Prironor.Adapter;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.OptionStrategy.ViewModel
{
    public class OptionCombTradeViewModel : ViewModelBase
    {
        private IDataApi _CombDataApi;
        /// <summary>
        /// 组合交易数据接口
        /// </summary>
        public IDataApi CombDataApi
        {
            get
            {
                return _CombDataApi;
            }
            set
            {
                _CombDataApi = value;
                OnPropertyChanged("CombDataApi");
            }
        }

        private string _pathKey;

        /// <summary>
        /// 模板查找路径
        /// </summary>
        public string PathKey
        {
            get
            {
                return _pathKey;
            }
            set
            {
                _pathKey = value;
                OnPropertyChanged("PathKey");
            }
        }

        /// <summary>
        /// The initializer makes sure ReAddAccount has a helper to call even if the setter is never
        /// used.
        /// </summary>
        private IComponentHelper _componentHelper = new IComponentHelper();
        /// <summary>
        /// 组件辅助类型，用于设置Button按钮状态
        /// </summary>
        public IComponentHelper ComponentHelper
        {
            get
            {
                return _componentHelper;
            }
            set
            {
                _componentHelper = value;
                OnPropertyChanged("ComponentHelper");
            }
        }

        public OptionCombTradeViewModel()
        {
            // CurUserBase is dereferenced right away for the adapter and BusiType, so a user must
            // already be present when this view model is built.
            Prironor.DataModel.Common.UserBase userbase = ClientService.GetInstance().CurUserBase;

            // The adapter is built from the same user whose account is registered below.
            CombDataApi = new OptionAdapter(userbase);

            //设置委托类型数据接口           
            HSQCContext.EntrustData.SetDataApi(CombDataApi);

            // For example, a hedgeOpt user fails the first check, matches the second and is added
            // as a Hedge account. The BusiSecu check then fails too, so exactly one account is
            // added.
            if (userbase.BusiType == Prironor.DataModel.Common.BusiType.BusiSopt)//账户
            {
                HSQCContext.EntrustData.AddAccount(new HSQC.Account() { AccountType = OptionGroupAccountType.Spec, AccountID = userbase.AccountID, AcountName = userbase.AccountName });
            }
            if (userbase.BusiType == Prironor.DataModel.Common.BusiType.hedgeOpt)//账户
            {
                HSQCContext.EntrustData.AddAccount(new HSQC.Account() { AccountType = OptionGroupAccountType.Hedge, AccountID = userbase.AccountID, AcountName = userbase.AccountName });
            }
            if (userbase.BusiType == Prironor.DataModel.Common.BusiType.BusiSecu)//账户
            {
                HSQCContext.EntrustData.AddAccount(new HSQC.Account() { AccountType = OptionGroupAccountType.Stock, AccountID = userbase.AccountID, AcountName = userbase.AccountName });
            }
        }

        /// <summary>
        /// Reads the user afresh rather than reusing the constructor's value. The result goes only
        /// to AccountChanged subscribers on ComponentHelper.
        /// </summary>
        public void ReAddAccount()
        {
            Prironor.DataModel.Common.UserBase userbase = ClientService.GetInstance().CurUserBase;

            ComponentHelper.Test(userbase);
        }
    }
}
