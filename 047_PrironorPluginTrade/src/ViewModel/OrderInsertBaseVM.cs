/*
 * Holds the state behind an order-entry form: the selected contract, the bound account with its
 * products and strategies, and the entrust side, flag, price and amount, each stored through the
 * base class's GetValue/SetValue. Loading the view fills the account list. In Strategy mode it
 * also loads master strategy and product lists. It then subscribes to ClientService events and the
 * event aggregator, and unloading removes the same subscriptions. Setting BindUserBase refills
 * Prods, and setting SelectedCode recomputes hedge model, price step and shift visibility, so
 * handlers must set these before fields that depend on them.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using Prironor.Business.Core.Services;
    using Prironor.Business.Core.Services.Detail;
    using Prironor.Common.Config;
    using Prironor.Common.Extend;
    using Prironor.DataModel.Combine;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Rsponse;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Implements three IHandle interfaces so that, once Subscribe runs in LoadedCommand, the event
    /// aggregator delivers EntrustHq, ReqEntrustField and UserSwitch messages to the matching
    /// MsgHandle overloads.
    /// </summary>
    public class OrderInsertBaseVM : ViewModelBase, IHandle<EntrustHq>, IHandle<ReqEntrustField>, IHandle<UserSwitch>
    {
        /// <summary>
        /// Master list of strategies loaded in Strategy mode; StrategyInfos is a filtered copy
        /// rebuilt from it for one product and one account or trader.
        /// </summary>
        private List<RspStrategy> _strategyInfoList;

        /// <summary>
        /// Master list of products, filled only in Strategy mode in LoadedCommand; Prods is rebuilt
        /// from it whenever the bound account changes, so outside Strategy mode Prods stays empty
        /// unless an earlier load filled this list.
        /// </summary>
        private List<RspProduct> _productInfoList;

        /// <summary>
        /// Per-instance value taken from GetHashCode and left for subclasses; hash codes are not
        /// guaranteed unique across instances.
        /// </summary>
        protected int requestId;

        public OrderInsertBaseVM()
        {
            this._strategyInfoList = new List<RspStrategy>();
            this._productInfoList = new List<RspProduct>();
            this.requestId = this.GetHashCode();
            this.HedgeType = '0';
            this.Prods = new ObservableCollection<RspProduct>();
            this.StrategyInfos = new ObservableCollection<RspStrategy>();
            // AllCode is a snapshot taken once here; the code and exchange lookups in the message
            // handlers search only this copy.
            this.AllCode = new ObservableCollection<RspQryHQSnapshot>(PublicDataService.GetInstance().GetAllMarketCode());
            this.EntrustBs = '1';
            this.EntrustKp = '1';
            this.HEBusType = HedgeModelType.None;
            this.EntrustPrice = 0d;
            this.EntrustAmount = 1;
            // The step of 0.1 holds only until a contract is selected and priceStepChanged
            // replaces it.
            this.PriceStep = 0.1m;
            this.ShiftVisibility = Visibility.Collapsed;
        }

        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get
            {
                return base.GetValue<ObservableCollection<RspQryHQSnapshot>>(() => this.AllCode);
            }

            set
            {
                base.SetValue(() => this.AllCode, value);
            }
        }

        public RspQryHQSnapshot SelectedCode
        {
            get
            {
                return base.GetValue<RspQryHQSnapshot>(() => this.SelectedCode);
            }

            set
            {
                // The value is stored before contractChanged runs so the hook reads the new
                // contract; the hook also resets HedgeType to '0', so callers wanting another
                // hedge type must set it after this assignment.
                base.SetValue(() => this.SelectedCode, value);
                this.contractChanged();
            }
        }

        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return base.GetValue<ObservableCollection<UserBase>>(() => this.BindUserBases);
            }

            set
            {
                base.SetValue(() => this.BindUserBases, value);
            }
        }

        public UserBase BindUserBase
        {
            get
            {
                return base.GetValue<UserBase>(() => this.BindUserBase);
            }

            set
            {
                // The account is stored first, then Prods is rebuilt and fundAccountChanged is
                // called; assigning null leaves Prods as it was but still calls the hook with
                // null.
                base.SetValue(() => this.BindUserBase, value);
                this.TradeAccountUserChangedNotification(this.BindUserBase);
                this.fundAccountChanged(value);
            }
        }

        public char EntrustBs
        {
            get
            {
                return base.GetValue<char>(() => this.EntrustBs);
            }

            set
            {
                base.SetValue(() => this.EntrustBs, value);
            }
        }

        public char EntrustKp
        {
            get
            {
                return base.GetValue<char>(() => this.EntrustKp);
            }

            set
            {
                base.SetValue(() => this.EntrustKp, value);
            }
        }

        public bool IsSupportCloseToday
        {
            get
            {
                return base.GetValue<bool>(() => this.IsSupportCloseToday);
            }

            set
            {
                base.SetValue(() => this.IsSupportCloseToday, value);
            }
        }

        public double EntrustPrice
        {
            get
            {
                return base.GetValue<double>(() => this.EntrustPrice);
            }

            set
            {
                base.SetValue(() => this.EntrustPrice, value);
            }
        }

        public double SpringPrice
        {
            get
            {
                return base.GetValue<double>(() => this.SpringPrice);
            }

            set
            {
                base.SetValue(() => this.SpringPrice, value);
            }
        }

        public int EntrustAmount
        {
            get
            {
                return base.GetValue<int>(() => this.EntrustAmount);
            }

            set
            {
                base.SetValue(() => this.EntrustAmount, value);
            }
        }

        public int MinBusinessAmount
        {
            get
            {
                return base.GetValue<int>(() => this.MinBusinessAmount);
            }

            set
            {
                base.SetValue(() => this.MinBusinessAmount, value);
            }
        }

        public ObservableCollection<RspProduct> Prods
        {
            get
            {
                return base.GetValue<ObservableCollection<RspProduct>>(() => this.Prods);
            }

            set
            {
                base.SetValue(() => this.Prods, value);
            }
        }

        public RspProduct SelectedProd
        {
            get
            {
                return base.GetValue<RspProduct>(() => this.SelectedProd);
            }

            set
            {
                base.SetValue(() => this.SelectedProd, value);
            }
        }

        public ObservableCollection<RspStrategy> StrategyInfos
        {
            get
            {
                return base.GetValue<ObservableCollection<RspStrategy>>(() => this.StrategyInfos);
            }

            set
            {
                base.SetValue(() => this.StrategyInfos, value);
            }
        }

        public RspStrategy SelectedStrategy
        {
            get
            {
                return base.GetValue<RspStrategy>(() => this.SelectedStrategy);
            }

            set
            {
                base.SetValue(() => this.SelectedStrategy, value);
            }
        }

        public Visibility StrategyVisibility
        {
            get
            {
                return base.GetValue<Visibility>(() => this.StrategyVisibility);
            }

            set
            {
                base.SetValue(() => this.StrategyVisibility, value);
            }
        }

        public HedgeModelType HEBusType
        {
            get
            {
                return base.GetValue<HedgeModelType>(() => this.HEBusType);
            }

            set
            {
                base.SetValue(() => this.HEBusType, value);
            }
        }

        public char HedgeType
        {
            get
            {
                return base.GetValue<char>(() => this.HedgeType);
            }

            set
            {
                base.SetValue(() => this.HedgeType, value);
            }
        }

        public decimal PriceStep
        {
            get
            {
                return base.GetValue<decimal>(() => this.PriceStep);
            }

            set
            {
                base.SetValue(() => this.PriceStep, value);
            }
        }

        public bool IsComboShift
        {
            get
            {
                return base.GetValue<bool>(() => this.IsComboShift);
            }

            set
            {
                base.SetValue(() => this.IsComboShift, value);
            }
        }

        public Visibility ShiftVisibility
        {
            get
            {
                return base.GetValue<Visibility>(() => this.ShiftVisibility);
            }

            set
            {
                base.SetValue(() => this.ShiftVisibility, value);
            }
        }

        public ICommand ProdCheckedCommand
        {
            get
            {
                // A new command is built on every get; it rebuilds strategies only when the
                // parameter is an ExCommandParameter carrying HsCheckedEventArgs, and otherwise
                // does nothing.
                return new RelayCommand<object>(delegate(object e)
                {
                    if ((e as ExCommandParameter)?.EventArgs is HsCheckedEventArgs)
                    {
                        this.BindStrategyByBindUserAndProd(this.SelectedProd);
                    }
                });
            }
        }

        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // The account list must exist before refWhenMasterTraderChanged, which clears
                    // and refills it in place.
                    this.BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
                    UserBase curUserBase = ClientService.GetInstance().CurUserBase;
                    if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.Strategy)
                    {
                        this.StrategyVisibility = Visibility.Visible;
                        this._strategyInfoList = new List<RspStrategy>(ClientService.GetInstance().GetStrategyList());
                        this.StrategyInfos = new ObservableCollection<RspStrategy>(this._strategyInfoList);
                        this._productInfoList = new List<RspProduct>(ClientService.GetInstance().AllProducts);
                        // Replaces the account list with the current trader's fund accounts and
                        // binds the first, which through the setter also clears SelectedProd; a
                        // null TraderInfo leaves the list built above untouched.
                        this.refWhenMasterTraderChanged(ClientService.GetInstance().TraderInfo);
                        // This handler is added on every load and removed again in
                        // UnLoadedCommand.
                        ClientService.GetInstance().TraderInfoNotify += this.refWhenMasterTraderChanged;
                        // After the rebinding above SelectedProd is usually null, so this call
                        // mostly just empties StrategyInfos.
                        this.BindStrategyByBindUserAndProd(this.SelectedProd);
                    }
                    else
                    {
                        this.StrategyVisibility = Visibility.Collapsed;
                    }

                    // A current user whose AccountID is "NORMAL" is not bound; the first account
                    // in the list is used instead, or null if the list is empty.
                    if (curUserBase != null && curUserBase.AccountID != "NORMAL")
                    {
                        this.BindUserBase = curUserBase;
                    }
                    else
                    {
                        this.BindUserBase = this.BindUserBases.FirstOrDefault();
                    }

                    // The setter already ran this for a changed value; calling it again rebuilds
                    // Prods even when the bound account did not change.
                    this.TradeAccountUserChangedNotification(this.BindUserBase);
                    ClientService.GetInstance().RspEntrustNotice += this.rspEntrustNotice;
                    // From here on the MsgHandle overloads receive aggregator messages; the
                    // subclass hook runs last, after all bindings exist.
                    UcfContext.EventAggregator.Subscribe(this);
                    this.loaded();
                });
            }
        }

        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    // Removes the same handlers and subscription LoadedCommand added, so a later
                    // load does not attach them twice.
                    ClientService.GetInstance().RspEntrustNotice -= this.rspEntrustNotice;
                    ClientService.GetInstance().TraderInfoNotify -= this.refWhenMasterTraderChanged;
                    UcfContext.EventAggregator.Unsubscribe(this);
                    this.unLoaded();
                });
            }
        }

        protected virtual void loaded()
        {
        }

        protected virtual void unLoaded()
        {
        }

        /// <summary>
        /// Resets the hedge type and, for a non-null contract, derives hedge model, price step and
        /// shift visibility from the snapshot; a null contract only sets HEBusType to None and
        /// leaves PriceStep and ShiftVisibility as they were.
        /// </summary>
        protected virtual void contractChanged()
        {
            this.HedgeType = '0';
            if (this.SelectedCode == null)
            {
                this.HEBusType = HedgeModelType.None;
            }
            else
            {
                this.HEBusType = this.SelectedCode.HQHedgeModelType();
                this.priceStepChanged(this.SelectedCode);
                this.ShiftVisibility = this.SelectedCode.HQShiftVisibility();
            }
        }

        protected virtual void fundAccountChanged(UserBase user)
        {
        }

        protected virtual void onRspEntrustRecv(RspEntrust rspEntrust)
        {
        }

        /// <summary>
        /// Forwards ClientService's RspEntrustNotice to the overridable hook.
        /// </summary>
        private void rspEntrustNotice(RspEntrust rspEntrust)
        {
            this.onRspEntrustRecv(rspEntrust);
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Messages whose ExchangeType is "MtTrader" are ignored, as are those missing a code
            // or exchange.
            if (value.ExchangeType == "MtTrader")
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                return;
            }

            this.HedgeType = '0';
            // Matches on both code and exchange; no match sets SelectedCode to null and HEBusType
            // to None, but the price below is still taken from the message.
            this.SelectedCode = this.AllCode.FirstOrDefault((RspQryHQSnapshot x) => x.Code == value.Code && x.ExchangeType == value.ExchangeType);
            // Example: with TradeDirection '2' the side becomes '2' and the price EntrustPx; with
            // any other direction the current side is kept, and side '1' takes SalePx while any
            // other side takes BuyPx.
            if (value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                this.EntrustBs = value.TradeDirection;
                this.EntrustPrice = value.EntrustPx;
            }
            else if (this.EntrustBs == '1')
            {
                this.EntrustPrice = value.SalePx;
            }
            else
            {
                this.EntrustPrice = value.BuyPx;
            }

            this.EntrustKp = '1';
            if (this.SelectedCode == null)
            {
                return;
            }

            // Example: a configured amount of 1 with MinLimitedAmount 5 gives EntrustAmount 5; a
            // configured 10 with minimum 5 gives 10.
            int amount = ConfigManager.GetInstance().EntrustAmountConfig.GetEntrustAmount(this.SelectedCode.ExchangeType, this.SelectedCode.HqTypeCode, this.SelectedCode.Code);
            this.EntrustAmount = Math.Max(amount, this.SelectedCode.MinLimitedAmount);
        }

        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (value.ExchangeType == "MtTrader")
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(value.EntrustCode) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                return;
            }

            this.HedgeType = '0';
            // The account is chosen first because setting BindUserBase rebuilds Prods, and the
            // product lookup below must search the new account's products.
            UserBase user = this.BindUserBases.FirstOrDefault((UserBase p) => p.GetUserKey() == value.GetUserKey());
            if (user != null)
            {
                this.BindUserBase = user;
            }

            RspProduct product = this.Prods.FirstOrDefault((RspProduct p) => p.ProdAccount == value.ProdAccount);
            if (product != null)
            {
                this.SelectedProd = product;
            }

            // If the contract is not found the handler stops here, with the account and product
            // already switched.
            this.SelectedCode = this.AllCode.FirstOrDefault((RspQryHQSnapshot x) => x.Code == value.EntrustCode && x.ExchangeType == value.ExchangeType);
            if (this.SelectedCode == null)
            {
                return;
            }

            // Set after SelectedCode because contractChanged resets HedgeType to '0'.
            this.HedgeType = value.Hedge;
            this.EntrustBs = value.EntrustBs;
            this.EntrustKp = value.EntrustKp;
            this.EntrustAmount = value.EntrustAmount;
            // The price comes from the snapshot in AllCode, not from the request: side '1' takes
            // SalePx, any other side BuyPx.
            if (this.EntrustBs == '1')
            {
                this.EntrustPrice = this.SelectedCode.SalePx;
            }
            else
            {
                this.EntrustPrice = this.SelectedCode.BuyPx;
            }
        }

        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // Queued with BeginInvoke, so the switch runs asynchronously on the UI thread's
            // dispatcher and reads CurUserBase at that time.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                UserBase curUserBase = ClientService.GetInstance().CurUserBase;
                // If curUserBase is null, there is no account to follow.
                if (curUserBase == null || this.BindUserBase?.AccountID == curUserBase.AccountID)
                {
                    return;
                }

                // The account is switched only if it is in BindUserBases and, when a contract is
                // selected, its overseas flag matches whether the contract's exchange is overseas;
                // otherwise the current binding stays.
                UserBase userBase = this.BindUserBases.FirstOrDefault((UserBase p) => p.AccountID == curUserBase.AccountID);
                if (userBase != null && (this.SelectedCode == null || userBase.IsOverSeaAccount() == this.SelectedCode.ExchangeType.IsOverseasExchange()))
                {
                    this.BindUserBase = userBase;
                }
            }));
        }

        private void refWhenMasterTraderChanged(TraderInfo c)
        {
            // A null trader leaves the accounts and binding unchanged.
            if (c == null)
            {
                return;
            }

            // Sets BindUserBase to null, refills BindUserBases in place and binds its first entry,
            // or null if the trader has no fund accounts; each assignment passes through the
            // setter, so fundAccountChanged runs once for null and then for the new account.
            List<UserBase> fundAccountsByTraderID = ClientService.GetInstance().GetFundAccountsByTraderID(c.TraderID);
            this.BindUserBase = null;
            this.BindUserBases.Clear();
            foreach (UserBase item in fundAccountsByTraderID)
            {
                this.BindUserBases.Add(item);
            }

            this.BindUserBase = this.BindUserBases.FirstOrDefault();
        }

        /// <summary>
        /// Rebuilds StrategyInfos for product c and selects the first match, or null if none match.
        /// With a null product the list is only emptied and SelectedStrategy keeps its value.
        /// </summary>
        private void BindStrategyByBindUserAndProd(RspProduct c)
        {
            if (this.StrategyInfos != null)
            {
                this.StrategyInfos.Clear();
            }
            else
            {
                this.StrategyInfos = new ObservableCollection<RspStrategy>();
            }

            if (c != null)
            {
                // With SystemVersion "spotbrokerjolt", strategies are matched by the bound
                // account's AccountID and the product account; otherwise by the current trader's
                // TraderID and the product account.
                if (UserLoginMgr.GetInstance().SystemVersion == "spotbrokerjolt")
                {
                    // With no bound account the list stays empty and SelectedStrategy is left
                    // untouched.
                    if (this.BindUserBase != null)
                    {
                        foreach (RspStrategy item in from p in this._strategyInfoList
                                                     where p.TradeAccount == this.BindUserBase.AccountID && p.ProductAccount == c.ProdAccount
                                                     select p)
                        {
                            this.StrategyInfos.Add(item);
                        }

                        this.SelectedStrategy = this.StrategyInfos.FirstOrDefault();
                    }

                    return;
                }

                TraderInfo currTrader = ClientService.GetInstance().TraderInfo;
                // With no current trader the list stays empty and SelectedStrategy is left
                // untouched.
                if (currTrader != null)
                {
                    foreach (RspStrategy strategy in from p in this._strategyInfoList
                                                  where p.TraderId == currTrader.TraderID && p.ProductAccount == c.ProdAccount
                                                  select p)
                    {
                        this.StrategyInfos.Add(strategy);
                    }

                    this.SelectedStrategy = this.StrategyInfos.FirstOrDefault();
                }
            }
        }

        private void TradeAccountUserChangedNotification(UserBase userbase)
        {
            // Filters the master product list by the user key of BindUserBase, which the setter
            // has already stored; SelectedProd is cleared before Prods is emptied, and a null user
            // leaves Prods unchanged.
            if (userbase != null)
            {
                IEnumerable<RspProduct> source = from x in this._productInfoList
                                                 where x.GetUserKey() == this.BindUserBase.GetUserKey()
                                                 select x;
                this.SelectedProd = null;
                this.Prods.Clear();
                foreach (RspProduct item in source)
                {
                    this.Prods.Add(item);
                }
            }
        }

        private void priceStepChanged(RspQryHQSnapshot snapShot)
        {
            // The value left in PriceStep is the one from GetStepPrice for the contract's code and
            // exchange; the snapshot's own step is assigned first.
            this.PriceStep = (decimal)snapShot.PriceStep;
            this.PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(snapShot.Code, snapShot.ExchangeType);
        }
    }
}
