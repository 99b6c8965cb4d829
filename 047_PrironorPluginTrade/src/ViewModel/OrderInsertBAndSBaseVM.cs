/*
 * Backs an order-entry view that edits two order sides at once: the plain properties and the
 * properties ending in 1, which share one selected contract. The contract list is loaded at
 * construction and the account list when the view's Loaded command runs. Event-aggregator messages
 * from an inventory selection or a market-panel selection then fill in the contract, price,
 * amount, accounts and hedge flags. Each contract change recomputes both sides' combo type,
 * visibility flags and price step. Derived classes hook in through the virtual loaded, unLoaded,
 * contractChanged and onRspEntrustRecv methods, while Unloaded removes every subscription that
 * Loaded added.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;

using Prironor.DataModel.Request;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Config;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.Log;
using Prironor.DataModel.Combine;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Receives EntrustHq and ReqEntrustField messages through the event aggregator, but only
    /// between the Loaded and Unloaded commands, because only that window holds the subscription.
    /// </summary>
    public class OrderInsertBAndSBaseVM : ViewModelBase,
                                       IHandle<EntrustHq>,
                                       IHandle<ReqEntrustField>
    {
        #region 成员变量
        /// <summary>
        /// Set once from this instance's hash code and left for derived classes.
        /// </summary>
        protected int requestId;
        #endregion 成员变量

        #region 构造函数
        public OrderInsertBAndSBaseVM()
        {
            // Defaults give both sides direction '1' and open/close '1', no combo type, price 0,
            // amount 1, a price step of 0.1, every combo flag collapsed and both hedge types '0'.
            this.requestId = this.GetHashCode();
            // The market codes are copied into a new collection once here, so this list is what
            // the market-panel handler searches.
            this.AllCode = new ObservableCollection<RspQryHQSnapshot>(PublicDataService.GetInstance().GetAllMarketCode());
            this.EntrustBs = '1';
            this.EntrustKp = '1';
            this.HEBusType = HedgeModelType.None;
            this.EntrustBs1 = '1';
            this.EntrustKp1 = '1';
            this.HEBusType1 = HedgeModelType.None;
            this.EntrustPrice = 0;
            this.EntrustAmount = 1;
            this.PriceStep = (decimal)0.1;

            this.ShiftVisibility = Visibility.Collapsed;
            this.ShiftVisibility1 = Visibility.Collapsed;
            this.arbitrageVisibility = Visibility.Collapsed;
            this.HedgingVisibility = Visibility.Collapsed;
            this.arbitrageVisibility1 = Visibility.Collapsed;
            this.HedgingVisibility1 = Visibility.Collapsed;
            this.HedgeTypeBuy = '0';
            this.HedgeTypeSell = '0';
        }
        #endregion
        #region 属性

        /// <summary>
        /// 合约列表
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return this.GetValue(() => AllCode); }
            set { this.SetValue(() => AllCode, value); }
        }
        /// <summary>
        /// 选择的合约
        /// </summary>
        public RspQryHQSnapshot SelectedCode
        {
            get { return this.GetValue(() => SelectedCode); }
            set
            {
                // The value is stored before contractChanged runs because that method reads
                // SelectedCode. The hedge types are reset after it, so a caller that wants other
                // hedge types must set them after assigning the contract.
                this.SetValue(() => SelectedCode, value);
                contractChanged();
                this.HedgeTypeBuy = '0';
                this.HedgeTypeSell = '0';
            }
        }
        /// <summary>
        /// 可下单账户列表
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return this.GetValue(() => BindUserBases); }
            set { this.SetValue(() => BindUserBases, value); }
        }
        /// <summary>
        /// 指定下单账户
        /// </summary>
        public UserBase BindUserBase
        {
            get { return this.GetValue(() => BindUserBase); }
            set { this.SetValue(() => BindUserBase, value); }
        }
        /// <summary>
        /// 指定买卖方向
        /// </summary>
        public char EntrustBs
        {
            get { return this.GetValue(() => EntrustBs); }
            set { this.SetValue(() => EntrustBs, value); }
        }
        /// <summary>
        /// 指定开平
        /// </summary>
        public char EntrustKp
        {
            get { return this.GetValue(() => EntrustKp); }
            set { this.SetValue(() => EntrustKp, value); }
        }
        /// <summary>
        /// 当前合约是否支持平今
        /// </summary>
        public bool IsSupportCloseToday
        {
            get { return this.GetValue(() => IsSupportCloseToday); }
            set { this.SetValue(() => IsSupportCloseToday, value); }
        }
        /// <summary>
        /// 指定报单价格
        /// </summary>
        public double EntrustPrice
        {
            get { return this.GetValue(() => EntrustPrice); }
            set { this.SetValue(() => EntrustPrice, value); }
        }
        /// <summary>
        /// 指定报单数量
        /// </summary>
        public int EntrustAmount
        {
            get { return this.GetValue(() => EntrustAmount); }
            set { this.SetValue(() => EntrustAmount, value); }
        }
        /// <summary>
        /// 指定组合类型
        /// </summary>
        public HedgeModelType HEBusType
        {
            get { return this.GetValue(() => HEBusType); }
            set { this.SetValue(() => HEBusType, value); }
        }
        /// <summary>
        /// 加价数量
        /// </summary>
        public decimal PriceStep
        {
            get { return this.GetValue(() => PriceStep); }
            set { this.SetValue(() => PriceStep, value); }
        }
        /// <summary>
        /// Combo shift switch for the first side, cleared to false whenever a non-null contract is
        /// selected.
        /// </summary>
        public bool IsComboShift
        {
            get { return this.GetValue(() => IsComboShift); }
            set { this.SetValue(() => IsComboShift, value); }
        }
        /// <summary>
        /// 组合下单平移标示
        /// </summary>
        public Visibility ShiftVisibility
        {
            get { return this.GetValue(() => ShiftVisibility); }
            set { this.SetValue(() => ShiftVisibility, value); }
        }
        /// <summary>
        /// 组合下单对锁标示
        /// </summary>
        public Visibility HedgingVisibility
        {
            get { return this.GetValue(() => HedgingVisibility); }
            set { this.SetValue(() => HedgingVisibility, value); }
        }
        /// <summary>
        /// 组合下单跨期标示
        /// </summary>
        public Visibility arbitrageVisibility
        {
            get { return this.GetValue(() => arbitrageVisibility); }
            set { this.SetValue(() => arbitrageVisibility, value); }
        }

        /// <summary>
        /// 组合下单对锁标示
        /// </summary>
        public Visibility HedgingVisibility1
        {
            get { return this.GetValue(() => HedgingVisibility1); }
            set { this.SetValue(() => HedgingVisibility1, value); }
        }
        /// <summary>
        /// 组合下单跨期标示
        /// </summary>
        public Visibility arbitrageVisibility1
        {
            get { return this.GetValue(() => arbitrageVisibility1); }
            set { this.SetValue(() => arbitrageVisibility1, value); }
        }

        /// <summary>
        /// 指定下单账户
        /// </summary>
        public UserBase BindUserBase1
        {
            get { return this.GetValue(() => BindUserBase1); }
            set { this.SetValue(() => BindUserBase1, value); }
        }
        /// <summary>
        /// 指定买卖方向
        /// </summary>
        public char EntrustBs1
        {
            get { return this.GetValue(() => EntrustBs1); }
            set { this.SetValue(() => EntrustBs1, value); }
        }
        /// <summary>
        /// 指定开平
        /// </summary>
        public char EntrustKp1
        {
            get { return this.GetValue(() => EntrustKp1); }
            set { this.SetValue(() => EntrustKp1, value); }
        }
        /// <summary>
        /// 当前合约是否支持平今
        /// </summary>
        public bool IsSupportCloseToday1
        {
            get { return this.GetValue(() => IsSupportCloseToday1); }
            set { this.SetValue(() => IsSupportCloseToday1, value); }
        }
        /// <summary>
        /// 指定组合类型
        /// </summary>
        public HedgeModelType HEBusType1
        {
            get { return this.GetValue(() => HEBusType1); }
            set { this.SetValue(() => HEBusType1, value); }
        }
        /// <summary>
        /// Combo shift switch for the second side, cleared together with IsComboShift.
        /// </summary>
        public bool IsComboShift1
        {
            get { return this.GetValue(() => IsComboShift1); }
            set { this.SetValue(() => IsComboShift1, value); }
        }
        /// <summary>
        /// 组合下单平移标示
        /// </summary>
        public Visibility ShiftVisibility1
        {
            get { return this.GetValue(() => ShiftVisibility1); }
            set { this.SetValue(() => ShiftVisibility1, value); }
        }
        /// <summary>
        /// Hedge flag for the buy side. It is reset to '0' on every contract change and on every
        /// market-panel selection, and is set from the message only by an inventory selection.
        /// </summary>
        public char HedgeTypeBuy
        {
            get { return this.GetValue(() => HedgeTypeBuy); }
            set { this.SetValue(() => HedgeTypeBuy, value); }
        }
        /// <summary>
        /// Hedge flag for the sell side, kept in step with HedgeTypeBuy by every handler here.
        /// </summary>
        public char HedgeTypeSell
        {
            get { return this.GetValue(() => HedgeTypeSell); }
            set { this.SetValue(() => HedgeTypeSell, value); }
        }
        #endregion 属性

        #region 命令
        /// <summary>
        /// 窗口加载事件
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                // Each read of the property builds a new command object, and every execution
                // subscribes again, so running the same command twice would attach each handler
                // twice.
                return new RelayCommand(() =>
                {
                    // Both sides start on the first account of all users, or null when there are
                    // none. In cooperative trading mode the next block replaces that list at once.
                    this.BindUserBases = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
                    this.BindUserBase = this.BindUserBases.FirstOrDefault();
                    this.BindUserBase1 = this.BindUserBases.FirstOrDefault();

                    if (ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.ColTrading)
                    {
                        // The current trader info is applied right away, and the notify
                        // subscription keeps the list in step with later trader changes.
                        traderInfoHandler(ClientService.GetInstance().TraderInfo);
                        ClientService.GetInstance().TraderInfoNotify += traderInfoHandler;
                    }

                    // This subscription and the event aggregator subscription are removed on
                    // unload. The TraderInfoNotify handler is removed there as well.
                    ClientService.GetInstance().RspEntrustNotice += onRspEntrustRecv;

                    // 注册公共事件通知
                    UcfContext.EventAggregator.Subscribe(this);

                    // The hook runs last, so derived classes see the account lists and all
                    // subscriptions in place.
                    loaded();
                });
            }
        }

        /// <summary>
        /// 窗口卸载事件
        /// </summary>
        public ICommand UnLoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Undoes each subscription made by LoadedCommand before the unLoaded hook
                    // runs.
                    ClientService.GetInstance().RspEntrustNotice -= onRspEntrustRecv;
                    ClientService.GetInstance().TraderInfoNotify -= traderInfoHandler;

                    // 注销公共事件通知
                    UcfContext.EventAggregator.Unsubscribe(this);

                    unLoaded();
                });
            }
        }
        #endregion 命令

        #region 虚方法
        protected virtual void loaded()
        {
        }

        protected virtual void unLoaded()
        {
        }

        protected virtual void contractChanged()
        {
            // With no contract, only the combo types are reset. The visibility flags, shift flags
            // and price step keep their last values.
            if (this.SelectedCode == null)
            {
                this.HEBusType = HedgeModelType.None;
                this.HEBusType1 = HedgeModelType.None;
                return;
            }

            // Both sides take their combo type from the shared contract.
            this.HEBusType = HQExt.HQHedgeModelType(this.SelectedCode);
            // The second side always copies the first side's combo type, since both trade the same
            // contract.
            this.HEBusType1 = this.HEBusType;
            // Hedge and HedgeArbitrage both show the hedging controls, and only HedgeArbitrage
            // also shows the arbitrage controls. A Hedge contract therefore gives hedging Visible
            // and arbitrage Collapsed on both sides.
            if (this.HEBusType == HedgeModelType.Hedge || this.HEBusType == HedgeModelType.HedgeArbitrage)
            {
                this.HedgingVisibility = Visibility.Visible;
                this.HedgingVisibility1 = Visibility.Visible;
            }
            else
            {
                this.HedgingVisibility = Visibility.Collapsed;
                this.HedgingVisibility1 = Visibility.Collapsed;
            }

            if (this.HEBusType == HedgeModelType.HedgeArbitrage)
            {
                this.arbitrageVisibility = Visibility.Visible;
                this.arbitrageVisibility1 = Visibility.Visible;
            }
            else
            {
                this.arbitrageVisibility = Visibility.Collapsed;
                this.arbitrageVisibility1 = Visibility.Collapsed;
            }

            priceStepChanged(this.SelectedCode);
            // The same contract gives the same shift visibility for both sides, and both shift
            // switches are cleared, so a stale shift choice never carries over to a new contract.
            this.ShiftVisibility = HQExt.HQShiftVisibility(this.SelectedCode);
            this.ShiftVisibility1 = HQExt.HQShiftVisibility(this.SelectedCode);
            this.IsComboShift = false;
            this.IsComboShift1 = false;
        }

        protected virtual void fundAccountChanged(UserBase user)
        {
        }
        /// <summary>
        /// 已收到交易委托回报
        /// </summary>
        protected virtual void onRspEntrustRecv(RspEntrust rspEntrust)
        {
        }
        #endregion 虚方法

        #region 公共事件通知
        /// <summary>
        /// 处理公共事件：组合库存选中
        /// </summary>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            // A null quote for the message's code and exchange drops the whole message, leaving
            // accounts, price and amount untouched.
            var code = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            if (code != null)
            {
                // Accounts are matched by user key. When none matches, both sides keep their
                // current accounts, while contract, price, amount and hedge are still applied.
                var bindUserBase = this.BindUserBases.FirstOrDefault(p => p.GetUserKey() == value.GetUserKey());
                if (bindUserBase != null)
                {
                    this.BindUserBase = bindUserBase;
                    this.BindUserBase1 = bindUserBase;
                }                
                // The price comes from the quote's last price, and contractChanged does not touch
                // it, so setting it before the contract is safe to reorder.
                this.EntrustPrice = code.LastPx;
                this.SelectedCode = code;
                this.EntrustAmount = value.EntrustAmount;
                // These must come after SelectedCode is set, because the SelectedCode setter
                // resets both hedge types to '0'.
                this.HedgeTypeBuy = value.Hedge;
                this.HedgeTypeSell = value.Hedge;
            }
        }

        /// <summary>
        /// 处理公共事件：行情面板选中事件
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            // Messages whose exchange type equals the name of LogDestType.S are ignored, as are
            // messages with a blank code or exchange.
            if (value.ExchangeType == LogDestType.S.ToString())
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(value.Code) || string.IsNullOrWhiteSpace(value.ExchangeType))
            {
                return;
            }
            // Needs an exact match on both code and exchange. With no match SelectedCode becomes
            // null, the combo types fall back to None and the amount is left unchanged below.
            this.SelectedCode = this.AllCode.FirstOrDefault(x => x.Code == value.Code && x.ExchangeType == value.ExchangeType);
            // A direction of '1' or '2' is copied to both sides along with the panel's entrust
            // price. Any other value keeps the current directions and takes the price from the
            // quote book instead.
            if (value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                this.EntrustBs = value.TradeDirection;
                this.EntrustBs1 = value.TradeDirection;
                this.EntrustPrice = value.EntrustPx;                
            }
            else
            {
                // The sale price is used when either side's direction is '1'. For example,
                // EntrustBs '2' with EntrustBs1 '1' still gives SalePx, and BuyPx is used only
                // when neither side is '1'.
                if (this.EntrustBs == '1' || this.EntrustBs1 == '1')
                {
                    this.EntrustPrice = value.SalePx;
                }
                else
                {
                    this.EntrustPrice = value.BuyPx;
                }
            }
            if (this.SelectedCode != null)
            {
                int defaultAmount = ConfigManager.GetInstance().EntrustAmountConfig.
                                          GetEntrustAmount(this.SelectedCode.ExchangeType,
                                                           this.SelectedCode.HqTypeCode,
                                                           this.SelectedCode.Code);
                // The configured default amount is raised to the contract's minimum. A configured
                // 1 with MinLimitedAmount 5 gives 5, and a configured 10 with a minimum of 5 gives
                // 10.
                this.EntrustAmount = Math.Max(defaultAmount, this.SelectedCode.MinLimitedAmount);
            }
            this.HedgeTypeBuy = '0';
            this.HedgeTypeSell = '0';
        }


        #endregion 公共事件通知

        #region 私有方法
        /// <summary>
        /// 更新用户下拉列表
        /// </summary>
        private void traderInfoHandler(TraderInfo traderInfo)
        {
            // A null trader info leaves the current account list and selections as they are.
            if (traderInfo == null)
            {
                return;
            }
            var fundAccounts = ClientService.GetInstance().GetFundAccountsByTraderID(traderInfo.TraderID);
            // Both selections are cleared before the list is emptied and set again after it is
            // refilled, so each side ends on the trader's first fund account, or null if the
            // trader has none.
            this.BindUserBase = null;
            // The existing collection is emptied and refilled in place rather than replaced, so
            // views bound to BindUserBases keep the same collection instance.
            this.BindUserBases.Clear();
            foreach (var fundAccount in fundAccounts)
            {
                this.BindUserBases.Add(fundAccount);
            }
            this.BindUserBase = this.BindUserBases.FirstOrDefault();
            this.BindUserBase1 = null;
            this.BindUserBase1 = this.BindUserBases.FirstOrDefault();
        }

        /// <summary>
        /// 检查并设置报单最小加价数量
        /// </summary>
        private void priceStepChanged(RspQryHQSnapshot code)
        {
            // The second assignment overwrites the first, so the final price step is the value
            // GetStepPrice returns for the contract's code and exchange.
            this.PriceStep = (decimal)code.PriceStep;
            this.PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(code.Code, code.ExchangeType);
        }
        #endregion 私有方法
    }
}
