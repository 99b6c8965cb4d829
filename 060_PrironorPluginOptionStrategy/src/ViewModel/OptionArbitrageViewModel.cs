/*
 * View model for the arbitrage view. It holds a data interface, a template path key and a
 * component helper. The constructor takes the current user from ClientService, wraps it in an
 * OptionAdapter, installs the adapter as the data API of HSQCContext.EntrustData, and registers
 * the user's account there according to business type. The combination-trade and risk-manager view
 * models configure the same EntrustData the same way. Later, ReAddAccount announces the account
 * through ComponentHelper.AccountChanged instead of calling AddAccount again.
 */
using HSQC;
using HSQC.DataCenter;
using Prironor.Plugins.OptionStrategy.Converts;
using Prironor.Adapter;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.OptionStrategy.ViewModel
{
    public class OptionArbitrageViewModel : ViewModelBase
    {
        private IDataApi _arbiDataApi;

        /// <summary>
        /// 套利数据接口
        /// </summary>
        public IDataApi ArbiDataApi
        {
            get
            {
                return _arbiDataApi;
            }
            set
            {
                _arbiDataApi = value;
                OnPropertyChanged("ArbiDataApi");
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
        /// Created by the field initializer, so it is non-null before the constructor body runs and
        /// before the view's Loaded handler can call ReAddAccount.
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

        /// <summary>
        /// 套利界面
        /// </summary>
        public OptionArbitrageViewModel()
        {
            // The user is read once here. Both the adapter and the registered account come from
            // this value, while ReAddAccount reads CurUserBase again.
            Prironor.DataModel.Common.UserBase userbase = ClientService.GetInstance().CurUserBase;

            // Assigning through the property raises PropertyChanged. No binding exists yet,
            // because the view creates this view model before InitializeComponent.
            ArbiDataApi = new OptionAdapter(userbase);

            //设置委托类型数据接口           
            HSQCContext.EntrustData.SetDataApi(ArbiDataApi);

            // Same mapping as IComponentHelper.Test: BusiSopt to Spec, hedgeOpt to Hedge, BusiSecu
            // to Stock. Any other business type registers no account with EntrustData.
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
        /// Called by the view's Loaded handler. It hands the current user to ComponentHelper.Test,
        /// which raises AccountChanged for that user's account type and leaves EntrustData
        /// untouched.
        /// </summary>
        public void ReAddAccount()
        {
            Prironor.DataModel.Common.UserBase userbase = ClientService.GetInstance().CurUserBase;

            ComponentHelper.Test(userbase);
        }
    }
}
