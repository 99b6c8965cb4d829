/*
 * View model for the risk-manager view. It exposes RiskDataApi, PathKey and ComponentHelper with
 * change notification. Construction wires a user-specific OptionAdapter into
 * HSQCContext.EntrustData and registers the user's account by business type, as the other option
 * view models do. When the view loads, ReAddAccount passes the current user to
 * IComponentHelper.Test so subscribers receive the account again.
 */
using HSQC;
using HSQC.DataCenter;
using Prironor.Plugins.OptionStrategy.Converts;
using Prironor.Adapter;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.OptionStrategy.ViewModel
{
    public class OptionRiskManagerViewModel : ViewModelBase
    {
        private IDataApi _riskDataApi;
        /// <summary>
        /// 风险管理数据接口
        /// </summary>
        public IDataApi RiskDataApi
        {
            get
            {
                return _riskDataApi;
            }
            set
            {
                _riskDataApi = value;
                OnPropertyChanged("RiskDataApi");
            }
        }

        private string _pathKey;

        /// <summary>
        /// 模板查找路径
        /// </summary>
        public string PathKey
        {
            get { return _pathKey; }
            set
            {
                _pathKey = value;
                OnPropertyChanged("PathKey");
            }
        }

        /// <summary>
        /// Non-null from construction, which ReAddAccount relies on when the view's Loaded handler
        /// calls it.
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

        public OptionRiskManagerViewModel()
        {
            // One read of the current user feeds both the adapter and the account added below.
            Prironor.DataModel.Common.UserBase userbase = ClientService.GetInstance().CurUserBase;

            // The setter raises PropertyChanged before any view is bound, because the view creates
            // this object ahead of InitializeComponent.
            RiskDataApi = new OptionAdapter(userbase);

            //设置委托类型数据接口           
            HSQCContext.EntrustData.SetDataApi(RiskDataApi);

            // BusiSopt maps to Spec, hedgeOpt to Hedge and BusiSecu to Stock. If the type matches
            // none of these, the data API is still set but no account is added.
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
        /// Runs from the view's Loaded handler and may run again on later loads. Each call raises
        /// AccountChanged once for a matching business type and none otherwise.
        /// </summary>
        public void ReAddAccount()
        {
            Prironor.DataModel.Common.UserBase userbase = ClientService.GetInstance().CurUserBase;

            ComponentHelper.Test(userbase);
        }
    }
}
