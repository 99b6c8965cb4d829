/*
 * Backs a close-out settings panel. On construction it loads the fund accounts and picks the
 * current user's account, building the exchange list and then the contract and close-type lists. A
 * chosen exchange, contract, close type and amount are sent as a ReqOptOffsetSet through
 * ClientService by the OK command. Selecting an exchange through Exch refilters the contracts and
 * turns the amount field on or off, while the close-type list is rebuilt only when the view fires
 * SwitchExchangeCommand. Two ClientService notifications are subscribed in the constructor, their
 * results are only logged, and they are detached by UnLoadedCommand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Prironor.Common.Utilities;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using System.Collections.ObjectModel;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Core;
using Prironor.Log;
using Prironor.DataModel.Request;
using HSUCF.WPF.Controls;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class HedgingsettingVM : ViewModelBase
    {
        #region 平仓设置
        /// <summary>
        /// 平仓设置
        /// </summary>
        public class Hedgingset
        {
            /// <summary>
            /// Set by SetTypeList to "Hedging", "Close" or "Entrust"; BtnokCommand turns these into
            /// the offset type codes '0', '1' and '2'.
            /// </summary>
            public string SetID { get; set; }
            /// <summary>
            /// Localized display text; HsTypeChange compares against it rather than against SetID.
            /// </summary>
            public string SetName { get; set; }
        }
        /// <summary>
        /// 交易所
        /// </summary>
        public class Exchange
        {
            /// <summary>
            /// 交易所ID
            /// </summary>
            public string ExchangeID { get; set; }
            /// <summary>
            /// 交易所名称
            /// </summary>
            public string ExchangeName { get; set; }
        }

        DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// Holds the most recently constructed view model, so GetInstance returns the last panel
        /// created, or null before any is built.
        /// </summary>
        private static HedgingsettingVM instance;

        public HedgingsettingVM()
        {
            // Keeps the current user's account selected when it is in the list, otherwise falls
            // back to the first account, which is null if there are none.
            BindUserBases = new List<UserBase>(ClientService.GetInstance().GetAllUsers());

            UserBase curUser = ClientService.GetInstance().CurUserBase;
            if (curUser != null)
            {
                UserBase userf = BindUserBases.FirstOrDefault(p => p.AccountID == curUser.AccountID);
                if (userf != null)
                {
                    BindUserBase = userf;
                }
                else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            AllCode = new ObservableCollection<RspQryHQSnapshot>();
            // Keeps only product type '2' snapshots outside the two excluded exchange types;
            // SetCode later rebuilds this list per selected exchange.
            foreach (RspQryHQSnapshot item in PublicDataService.GetInstance().GetAllMarketCode())
            {
                if (item != null && item.ProductType == '2' && item.ExchangeType != Const_Define.EXCHG_HSIT
                    && item.ExchangeType != Const_Define.EXCHG_UQIT)
                {
                    AllCode.Add(item);
                }
            }
            ExchangeList = new ObservableCollection<Exchange>();
            // SetExchangeList assigns Exch, and its setter already runs SetCode and
            // SetAmountEnable; HsTypeList does not exist yet at this point, so the close types are
            // built only after it is created below.
            SetExchangeList();
            SetCode();
            HsTypeList = new ObservableCollection<Hedgingset>();
            SetTypeList();
            SetAmountEnable();
            // These handlers stay attached until UnLoadedCommand runs, so each live instance keeps
            // receiving and logging responses.
            ClientService.GetInstance().RspOptOffsetSetNotify += RspOptOffsetSet;
            ClientService.GetInstance().RspOptOffsetActionNotify += RspOptOffsetAction;
            instance = this;
        }
        public static HedgingsettingVM GetInstance()
        {
            return instance;
        }

        ~HedgingsettingVM()
        {
            // Only the event aggregator subscription is released here; the ClientService handlers
            // are removed by UnLoadedCommand.
            UcfContext.EventAggregator.Unsubscribe(this);
 
        }
        /// <summary>
        /// 卸载控件
        /// </summary>
        public ICommand UnLoadedCommand
        {
            get
            {
                // A new command object is created on each read of the property.
                return new RelayCommand(() =>
                {
                    ClientService.GetInstance().RspOptOffsetSetNotify -= RspOptOffsetSet;
                    ClientService.GetInstance().RspOptOffsetActionNotify -= RspOptOffsetAction;
                });
            }
        }

        public ObservableCollection<Hedgingset> HsTypeList
        {
            get { return GetValue(() => HsTypeList); }
            set { SetValue(() => HsTypeList, value); }
        }
        /// <summary>
        /// 平仓类型
        /// </summary>
        public Hedgingset HsType
        {
            get { return GetValue(() => HsType); }
            set { SetValue(() => HsType, value); }
        }
        /// <summary>
        /// 资金账户
        /// </summary>
        public List<UserBase> BindUserBases { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        public UserBase _bindUserBase;
        /// <summary>
        /// 资金账户
        /// </summary>
        public UserBase BindUserBase
        {
            get
            {
                return _bindUserBase;
            }
            set
            {
                _bindUserBase = value;
                // No equality check, so assigning the same account still raises the change
                // notification.
                OnPropertyChanged("BindUserBase");
            }
        }

        /// <summary>
        /// 行情列表
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> allcode;
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return allcode; }
            set
            {
                allcode = value;
                OnPropertyChanged("AllCode");
            }
        }

        /// <summary>
        /// 当前行情选中行
        /// </summary>
        private RspQryHQSnapshot _selectedCode;
        public RspQryHQSnapshot SelectedCode
        {
            get
            {
                return _selectedCode;
            }
            set
            {
                // Reassigning the same snapshot raises no notification; setting null clears the
                // view's selection.
                if (_selectedCode != value)
                {
                    _selectedCode = value;
                    OnPropertyChanged("SelectedCode");
                }
            }
        }

        public ObservableCollection<Exchange> ExchangeList
        {
            get { return GetValue(() => ExchangeList); }
            set { SetValue(() => ExchangeList, value); }
        }

        private Exchange _exch;
        /// <summary>
        /// 交易所
        /// </summary>
        public Exchange Exch
        {
            get { return _exch; }
            set
            {
                // Changing the exchange refilters AllCode and sets the amount state, but leaves
                // HsTypeList as it is until SetTypeList runs.
                if (_exch != value)
                {
                    _exch = value;
                    OnPropertyChanged("Exch");
                    SetCode();
                    SetAmountEnable();
                }
            }
        }

      

        /// <summary>
        /// Returns without change when no exchange is selected. HKG and USA get a third "Entrust"
        /// option, while "All" gets only automatic and manual close. The first entry is always
        /// selected, so a rebuild resets the user's choice.
        /// </summary>
        public void SetTypeList()
        {
            if (Exch == null)
            {
                return;
            }
            HsTypeList.Clear();
            if (Exch.ExchangeID != Const_Define.EXCHG_HKG && Exch.ExchangeID != Const_Define.EXCHG_USA)
            {
                HsTypeList.Add(new Hedgingset { SetID = "Hedging", SetName = ResourceUtility.LoadString("IDCS_AUTOCLOSE") });  //"自动平仓"
                HsTypeList.Add(new Hedgingset { SetID = "Close", SetName = ResourceUtility.LoadString("IDCS_MANUALCLOSE") });   //"手动平仓"              
            }
            else
            {
                HsTypeList.Add(new Hedgingset { SetID = "Hedging", SetName = ResourceUtility.LoadString("IDCS_AUTOCLOSE") });  //"自动平仓"
                HsTypeList.Add(new Hedgingset { SetID = "Close", SetName = ResourceUtility.LoadString("IDCS_MANUALCLOSE") });
                HsTypeList.Add(new Hedgingset { SetID = "Entrust", SetName = ResourceUtility.LoadString("IDCS_COSSENTRUST") });
            }
            HsType = HsTypeList.FirstOrDefault();
        }

        private void SetExchangeList()
        {
            ExchangeList.Clear();

            ExchangeList.Add(new Exchange { ExchangeID = "All", ExchangeName = ResourceUtility.LoadString("IDCS_ALLEXCHANGE") });   //全部交易所
            ExchangeList.Add(new Exchange { ExchangeID = Const_Define.EXCHG_HKG, ExchangeName = ResourceUtility.LoadString("IDCS_HONGKONG") });  //"香港"
            ExchangeList.Add(new Exchange { ExchangeID = Const_Define.EXCHG_USA, ExchangeName = ResourceUtility.LoadString("IDCS_USA") });    //"美国"
            // Selects "All" by default, which through the Exch setter disables the amount and
            // clears the contract selection.
            Exch = ExchangeList.FirstOrDefault();
        }    

        /// <summary>
        /// 设置数量是否可编辑
        /// </summary>
        public void SetAmountEnable()
        {
            if (Exch == null)
            {
                return;
            }
            // For "All" the amount is forced to zero. The IsAmountEnable setter also zeroes it,
            // but only when the flag actually flips, so the explicit reset covers the case where
            // it was already false.
            if (Exch.ExchangeID == "All")
            {
                SelectedCode = null;
                IsAmountEnable = false;
                EntrustAmount = 0;
            }           
            else
            {               
                IsAmountEnable = true;
            }
        }

        public void SetCode()
        {
            if (Exch == null)
            {
                return;
            }
            // Rebuilds from the full market list each time. Only snapshots whose ExchangeType
            // equals the selected ExchangeID survive, so with "All" only items carrying that
            // literal value would be kept.
            AllCode.Clear();

            foreach (RspQryHQSnapshot item in PublicDataService.GetInstance().GetAllMarketCode())
            {
                if (item != null && item.ProductType == '2')
                {
                    if (Exch.ExchangeID == item.ExchangeType && item.ExchangeType != Const_Define.EXCHG_HSIT
                        && item.ExchangeType != Const_Define.EXCHG_UQIT)
                    {
                        AllCode.Add(item);
                    }
                }

            }
        }

        /// <summary>
        /// Fills the form from a holding. The exchange is assigned first, because its setter
        /// refilters AllCode and may flip IsAmountEnable, which zeroes the amount. The contract
        /// lookup and the amount copy therefore come after it.
        /// </summary>
        public void SetOrderInfo(RspQryHold selectOrder)
        {
            if (selectOrder == null)
            {
                return;
            }
          
            // An exchange not in ExchangeList yields null, so the Exch setter skips SetCode and
            // AllCode keeps its previous contents for the lookup below.
            Exch = ExchangeList.FirstOrDefault(
                  x => x.ExchangeID == selectOrder.ExchangeType);
            Entrustcode = selectOrder.EntrustCode;
            SelectedCode = AllCode.FirstOrDefault(
                x => x.Code == selectOrder.EntrustCode);
            // When the exchange is "All" the amount stays at zero and the holding's EnableAmount
            // is not copied.
            if (IsAmountEnable)
            {
                EntrustAmount = selectOrder.EnableAmount;
            }
        }
        /// <summary>
        /// Holds the holding's code as given, independent of whether a matching snapshot was found
        /// for SelectedCode.
        /// </summary>
        private string mEntrustcode;
        public string Entrustcode
        {
            get { return mEntrustcode; }
            set
            {
                mEntrustcode = value;
                OnPropertyChanged("Entrustcode");
            }
        }

        private int mEntrustAmount;
        public int EntrustAmount
        {
            get { return mEntrustAmount; }
            set
            {
                mEntrustAmount = value;
                OnPropertyChanged("EntrustAmount");
            }
        }

        private bool mlsAmountEnable = true;
        public bool IsAmountEnable
        {
            get { return mlsAmountEnable; }
            set
            {
                // Any change of the flag, in either direction, resets EntrustAmount to 0, so
                // callers must set the amount after toggling it.
                if (mlsAmountEnable != value)
                {
                    mlsAmountEnable = value;
                    OnPropertyChanged("IsAmountEnable");
                    EntrustAmount = 0;
                }
            }
        }
        
        private bool mIsEnable = true;
        public bool IsCodeEnable
        {
            get { return mIsEnable; }
            set
            {
                if (mIsEnable != value)
                {
                    mIsEnable = value;
                    OnPropertyChanged("IsCodeEnable");
                }
            }
        }

        /// <summary>
        /// 全部平仓按钮执行
        /// </summary>
        public ICommand BtnokCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (Exch == null)
                    {
                        return;
                    }
                    // A zero or negative amount is rejected for a specific exchange, but "All"
                    // passes with amount 0. For example, HKG with amount 0 shows the message,
                    // while "All" with amount 0 is sent.
                    if (EntrustAmount <= 0 && Exch.ExchangeID != "All")
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("IDSM_IFDSPNTZERO"));//平仓手数需要大于零
                        return;
                    }
                    ReqOptOffsetSet eo = new ReqOptOffsetSet();
                    eo.FutuExchType = Exch.ExchangeID;
                    // FutuCode is left unset when no contract is selected, as happens for "All"
                    // after SetAmountEnable clears the selection.
                    if (SelectedCode != null)
                    {
                        eo.FutuCode = SelectedCode.Code;
                    }
                    eo.EntrustAmount = EntrustAmount;
                    // SetID maps "Hedging" to '0' and "Close" to '1'. Any other value, which in
                    // practice is "Entrust", maps to '2'; HKG, a contract and amount 5 with
                    // "Entrust" send OffsetType '2'.
                    if (HsType.SetID == "Hedging")
                    {
                        eo.OffsetType = '0';
                    }
                    else if (HsType.SetID == "Close")
                    {
                        eo.OffsetType = '1';
                    }
                    else
                    {
                        eo.OffsetType = '2';
                    }

                    // The request goes out under the account selected in BindUserBase; the result
                    // arrives later through RspOptOffsetSet.
                    ClientService.GetInstance().ReqOptOffsetSet(eo, BindUserBase);
                });
            }
        }

        /// <summary>
        /// 资金账号下拉选择改变
        /// </summary>
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                // The action is empty; choosing an account only updates BindUserBase through
                // binding.
                return new RelayCommand<Object>(
                    (obj) =>
                    {
                    });

            }
        }
        /// <summary>
        /// 交易所值改变事件
        /// </summary>
        public ICommand SwitchExchangeCommand
        {
            get
            {
                // Rebuilding the close types is tied to this command, not to the Exch setter, so
                // the list only changes if the view fires it on exchange selection.
                return new RelayCommand<Object>(SwitchExchangeChangeAction);

            }
        }

        /// <summary>
        /// 平仓设置值改变事件
        /// </summary>
        public ICommand HsTypeChangeCommand
        {
            get
            {
                return new RelayCommand<Object>(HsTypeChange);
            }
        }
        /// <summary>
        /// 平仓设置回报
        /// </summary>
        public void RspOptOffsetSet(RspOptOffsetSet rsp)
        {
            if (rsp == null)
            {
                return;
            }

            // ErrorNo 0 means success and is logged with the contract and fund account. Any other
            // value plays the failure sound and logs ErrorInfo. Nothing in the view's state is
            // updated in either case.
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("IDSM_HEDGINGSET") + ResourceUtility.LoadString("IDSM_SUCCESSAT") + rsp.FutuCode + "，" + ResourceUtility.LoadString("IDS_ACCOUNTASSETSWAP") + "：" + rsp.FundAccount, "");
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError(ResourceUtility.LoadString("IDS_HEDGINGSETFAILED") + ResourceUtility.LoadString("IDS_SETFAILED") + "，原因：" + rsp.ErrorInfo, "");
            }

        }

        /// <summary>
        /// 平仓通知
        /// </summary>
        public void RspOptOffsetAction(RspOptOffsetAction value)
        {
            if (value == null)
            {
                return;
            }

            // Same success and failure handling as RspOptOffsetSet, with the notification's own
            // message keys.
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("IDSM_HEDGINGNOTIFICATION") + ResourceUtility.LoadString("IDSM_SUCCESSAT") + value.FutuCode + "，" + ResourceUtility.LoadString("IDS_ACCOUNTASSETSWAP") + "：" + value.FundAccount, "");
            }
            else
            {
                SoundUtility.GetInstance().PlayEntrustFailed();
                NLogger.LogBusiError(ResourceUtility.LoadString("IDS_HALTNOTIFICATIONFAILED") + ResourceUtility.LoadString("IDS_SETFAILED") + "，原因：" + value.ErrorInfo, "");
            }
        }

        private void HsTypeChange(object v)
        {
            if (Exch == null)
            {
                return;
            }
            // Manual close across all exchanges disables contract choice and clears it; every
            // other combination re-enables the contract field. The check compares the localized
            // name, so it depends on IDCS_MANUALCLOSE loading the same text used when HsTypeList
            // was built.
            if (Exch.ExchangeID == "All" && HsType.SetName == ResourceUtility.LoadString("IDCS_MANUALCLOSE"))
            {
                IsCodeEnable = false;
                SelectedCode = null;
            }
            else
            {
                IsCodeEnable = true;
            }
        }
        private void SwitchExchangeChangeAction(object v)
        {
            // Rebuilds the close types for the new exchange and resets HsType to the first entry.
            SetTypeList();
        }
        #endregion
    }
}
