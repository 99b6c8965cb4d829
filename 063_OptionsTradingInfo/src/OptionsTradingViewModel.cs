/*
 * Holds an options account's asset figures and a stock account's balances as formatted strings for
 * binding, plus a two-entry account list whose selected index decides which view flag is set. The
 * loaded command subscribes the instance to the event aggregator under currentHandlerId and then
 * builds the list for the option account, which also shows the option asset snapshot and hooks
 * UpdateData to its change event. Integer messages rebuild the list with the given index. UserBase
 * messages do the same by business type; for the stock type they first store the account ID as the
 * operator number, show the stock asset snapshot and hook UpdateSecData. Double messages set
 * today's stock income directly, on the calling thread, while the other handlers queue their work
 * on the UI dispatcher.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using OptionsCommonLibs;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace OptionsTradingInfo
{
    public class OptionsTradingViewModel:ViewModelBase,
        IHandle<int>,
        IHandle<UserBase>,
        IHandle<double>
    {
        /// <summary>
        /// Used both when subscribing to the event aggregator and when asking TradeUtility for
        /// asset filters, so both tie back to this view model.
        /// </summary>
        public static readonly string currentHandlerId = "OptionsTradingViewModel";

        #region 期权属性
        /// <summary>
        /// 资产总值
        /// </summary>
        public string TotalAsset
        {
            get { return GetValue(() => TotalAsset); }
            set { SetValue(() => TotalAsset, value); }
        }

        /// <summary>
        /// 可用保证金
        /// </summary>
        public string EnableBailBalance
        {
            get { return GetValue(() => EnableBailBalance); }
            set { SetValue(() => EnableBailBalance, value); }
        }

        /// <summary>
        /// 占用保证金
        /// </summary>
        public string UsedBailBalance
        {
            get { return GetValue(() => UsedBailBalance); }
            set { SetValue(() => UsedBailBalance, value); }
        }

        /// <summary>
        /// 权利金收支
        /// </summary>
        public string IncomeBalance
        {
            get { return GetValue(() => IncomeBalance); }
            set { SetValue(() => IncomeBalance, value); }
        }

        /// <summary>
        /// 预估风险度
        /// </summary>
        public string RealRiskDegree
        {
            get { return GetValue(() => RealRiskDegree); }
            set
            {
                SetValue(() => RealRiskDegree, value);
            }
        }


        /// <summary>
        /// 交易费用
        /// </summary>
        public string Commission
        {
            get { return GetValue(() => Commission); }
            set { SetValue(() => Commission, value); }
        }
        #endregion

        #region 股票属性
        /// <summary>
        /// 股票总资产
        /// </summary>
        public string StockTotalAsset
        {
            get { return GetValue(() => StockTotalAsset); }
            set { SetValue(() => StockTotalAsset, value); }
        }

        /// <summary>
        /// 股票可用资金
        /// </summary>
        public string StockAvailableBalance
        {
            get { return GetValue(() => StockAvailableBalance); }
            set { SetValue(() => StockAvailableBalance, value); }
        }

        /// <summary>
        /// 股票今日盈亏
        /// </summary>
        public string StockIncomeBalance
        {
            get { return GetValue(() => StockIncomeBalance); }
            set { SetValue(() => StockIncomeBalance, value); }
        }
        #endregion


        /// <summary>
        /// 当前用户账户信息
        /// </summary>
        public ObservableCollection<string> CurrentAccounts
        {
            get { return GetValue(() => CurrentAccounts); }
            set { SetValue(() => CurrentAccounts, value); }
        }

        /// <summary>
        /// 期权账户信息
        /// </summary>
        public bool OptionFlag
        {
            get { return GetValue(() => OptionFlag); }
            set { SetValue(() => OptionFlag, value); }
        }

        /// <summary>
        /// 股票账户信息
        /// </summary>
        public bool StockFlag
        {
            get { return GetValue(() => StockFlag); }
            set { SetValue(() => StockFlag, value); }
        }
   

        /// <summary>
        /// 0 selects the option entry and 1 the stock entry of CurrentAccounts; LoadOperate sets it
        /// only after rebuilding the list.
        /// </summary>
        public int CurrentAccountsSelectedIndex
        {
            get { return GetValue(() => CurrentAccountsSelectedIndex); }
            set { SetValue(() => CurrentAccountsSelectedIndex, value); }
        }


        /// <summary>
        /// 初始化
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                // A new RelayCommand is built on every get of the property, and each run
                // subscribes and then loads the option view with index 0.
                return new RelayCommand(() =>
                {
                    UcfContext.EventAggregator.Subscribe(this, currentHandlerId);
                    LoadOperate(0);
                });
            
            }
        }

        /// <summary>
        /// Any index other than 1 sets OptionFlag and clears StockFlag, so the two flags are never
        /// both true.
        /// </summary>
        private void LoadOperate(int index_) 
        {
            OptionFlag = index_ != 1;
            StockFlag = index_ == 1;
            // Created only on the first call; later calls reuse the same collection.
            if (CurrentAccounts == null) 
            {
                CurrentAccounts = new ObservableCollection<string>();
            }
            // Clearing first keeps this list at two entries, the option account (index 0) and the
            // stock account (index 1), so the selected index passed in refers to one of them.
            CurrentAccounts.Clear();
            // With no trade login operator an entry is the plain label; otherwise the operator
            // number follows " +#".
            string currentAccount = CommonFields.currentTradeLoginOperator() == null ? "股票期权交易" : "股票期权交易" + " +#"  +CommonFields.currentTradeLoginOperator().OperatorNo;
            CurrentAccounts.Add(currentAccount);
            // The stock entry follows the same pattern, using the securities trade login operator.
            CurrentAccounts.Add(CommonFields.currentSecTradeLoginOperator() == null ? "股票交易" : "股票交易" + " +#" + CommonFields.currentSecTradeLoginOperator().OperatorNo);
            CurrentAccountsSelectedIndex = index_;
            // Whatever the index, the option asset snapshot is fetched and shown, so option
            // figures refresh even when switching to the stock view.
            CommonDataInterfaceCenter.CommonOptionAssetFilter commonOption = TradeUtility.getInstance().GetOptionAsset(currentHandlerId);
            this.UpdateData(commonOption.optionAsset);
            // Removing before adding keeps UpdateData attached once, however often LoadOperate
            // runs.
            commonOption.EventName -= this.UpdateData;
            commonOption.EventName += this.UpdateData;

        }

        /// <summary>
        /// Fills only the stock total and available balance, taking them from the TotalAsset and
        /// EnableBalance fields; a null snapshot leaves the earlier values.
        /// </summary>
        private void UpdateSecData(CommonOptionAsset optionAsset)
        {
            if (optionAsset != null)
            {
                this.StockTotalAsset = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.TotalAsset, 2);
                StockAvailableBalance = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.EnableBalance, 2);
                
            }
        }

        /// <summary>
        /// The int is used as the account list index: 0 for the option view, 1 for the stock view.
        /// </summary>
        public void MsgHandle(int value, string srcHandleID = null)
        {
            // BeginInvoke queues the reload on the UI thread because it changes bound properties
            // and an ObservableCollection.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.LoadOperate(value);

                
            }));
        }

        public void MsgHandle(UserBase value, string srcHandleID = null)
        {
           
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // The option business type reloads the option view with index 0.
                if (value.BusiType == BusiType.BusiSopt)
                {
                    this.LoadOperate(0);
                }

                if(value.BusiType == BusiType.BusiSecu){
                    // The message's account ID replaces the stock operator number before the list
                    // is rebuilt, so the stock entry shows that ID after " +#".
                    CommonDataInterfaceCenter.CommonFields.currentSecTradeLoginOperator().OperatorNo = value.AccountID;
                    CommonOptionAssetFilter commonStock =  TradeUtility.getStockInstance().GetStockAsset(currentHandlerId);
                    CommonOptionAsset stockAsset = commonStock.optionAsset;
                    this.UpdateSecData(stockAsset);
                    // Same remove-then-add pattern, so UpdateSecData stays attached once across
                    // repeated stock messages.
                    commonStock.EventName -= this.UpdateSecData;
                    commonStock.EventName += this.UpdateSecData;
                    // Runs last so the rebuilt stock label picks up the new operator number; it
                    // also refreshes the option figures.
                    this.LoadOperate(1);
                }
            }));
        }

        /// <summary>
        /// Called directly by LoadOperate and as the option filter's event handler. Every field
        /// goes through DataFormatUtils with 2 digits, except the risk degree, which uses 4. A null
        /// snapshot leaves the previous values.
        /// </summary>
        private void UpdateData(CommonOptionAsset optionAsset)
        {
            if (optionAsset != null)
            {
                TotalAsset = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.TotalAsset, 2);
                EnableBailBalance = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.EnableBailBalance, 2);
                UsedBailBalance = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.UsedBailBalance, 2);
                IncomeBalance = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.IncomeBalance, 2);
                RealRiskDegree = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.RealRiskDegree, 4);
                Commission = DataFormatUtils.GenerateSignificantDigitsForDouble(optionAsset.Commission, 2);
            }
        }

        public void MsgHandle(double value, string srcHandleID = null)
        {
            // Two fixed decimals, e.g. 7.5 becomes "7.50".
            StockIncomeBalance = value.ToString("0.00");
        }
    }
}
