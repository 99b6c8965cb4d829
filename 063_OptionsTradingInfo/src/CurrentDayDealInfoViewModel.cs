/*
 * Shows the current day's option deals as display rows, newest first, and keeps the list in step
 * with the trade service. InitPage and RefreshClick fetch the deal list and attach the update
 * handler to its filter. Each update appends the deal and triggers a full rebuild. InitDataGridT
 * clears the bound collection at once but posts each new row separately to the dispatcher. The
 * rebuildVersion counter lets rows queued by an older rebuild drop out once a newer rebuild has
 * started.
 */
using System;
using System.Collections.Generic;
using HSUCF.WPF.Core;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Prironor.DataModel.Common;

namespace OptionsTradingInfo
{
    public class CurrentDayDealInfoViewModel : ViewModelBase
    {
        public List<CommonDealTable> DealTables = new List<CommonDealTable>();
        public ObservableCollection<CurrentDayDealModel> dealDetailColletcion { get { return GetValue(() => dealDetailColletcion); } set { SetValue(() => dealDetailColletcion, value); } }

        protected String currentHandleId = "CurrentDayDealInfoViewModel";
        private bool InitPageFlag = false;
        /// <summary>
        /// Incremented at the start of each rebuild and captured by that rebuild's queued adds. For
        /// example, rebuild 1 queues five adds, then a deal update starts rebuild 2. Any of those
        /// five that run after that point see 1 ≠ 2 and add nothing.
        /// </summary>
        private int rebuildVersion = 0;
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    InitPage();
                });
            }
        }
        /// <summary>
        /// Subscribes to the event aggregator only on the first call but re-fetches the deal list
        /// and rebuilds on every call, unlike the entrust view, which does everything only once.
        /// </summary>
        public void InitPage()
        {
            if (!InitPageFlag)
            {
                UcfContext.EventAggregator.Subscribe(this);
                InitPageFlag = true;
            }

            CommonOptionDealTableFilter tf = TradeUtility.getInstance().GetOptionTradeDealList(currentHandleId);
            this.DealTables = tf.DealTables;
            tf.EventName -= UpdateDealTablesTickData;
            tf.EventName += UpdateDealTablesTickData;
            InitDataGridT();
        }

        /// <summary>
        /// Rows are built in descending BusinessTime order. Times are padded the same way as in the
        /// entrust view, so 93015 becomes 09:30:15 under today's date. There is no check that skips
        /// zero times here.
        /// </summary>
        private void InitDataGridT()
        {
            int version = ++rebuildVersion;
            if (dealDetailColletcion == null)
            {
                dealDetailColletcion = new ObservableCollection<CurrentDayDealModel>();
            }
            else
            {
                dealDetailColletcion.Clear();
            }
            DealTables.Sort(delegate(CommonDealTable tab1, CommonDealTable tab2) { return tab2.BusinessTime.CompareTo(tab1.BusinessTime); });
            foreach (CommonDealTable ce in this.DealTables)
            {
                CurrentDayDealModel model = new CurrentDayDealModel();
                String dealTime = ce.BusinessTime.ToString();
                if (Int32.Parse(dealTime.Substring(0, 1)) > 2)
                {
                    dealTime = "0" + dealTime;
                }
                model.ExchangeType = ce.ExchangeType;
                model.DealTime = System.DateTime.Now.ToString("yyyy-MM-dd ") + dealTime.Substring(0, 2) + ":" + dealTime.Substring(2, 2) + ":" + dealTime.Substring(4, 2);
                // For exchange codes other than "1"/"10" and "2"/"20", MarketName is left unset.
                if (ce.ExchangeType.Equals("1") || ce.ExchangeType.Equals("10"))
                {
                    model.MarketName = "上海股票期权";
                }
                else if (ce.ExchangeType.Equals("2") || ce.ExchangeType.Equals("20"))
                {
                    model.MarketName = "深圳股票期权";
                }
                model.OptionCode = ce.OptionCode;
                model.OptionName = ce.OptionName;
                if (ce.EntrustOc.ToString().Equals("O"))
                {
                    model.EntrustOc = "开仓";
                }
                else if (ce.EntrustOc.ToString().Equals("C"))
                {
                    model.EntrustOc = "平仓";
                }
                else if (ce.EntrustOc.ToString().Equals("X"))
                {
                    model.EntrustOc = "行权";
                }
                else if (ce.EntrustOc.ToString().Equals("A"))
                {
                    model.EntrustOc = "自动行权";
                }
                // The call/put label comes only from whether OptionName contains that character;
                // any other name gets the second label.
                if (ce.OptionName.Contains("购"))
                {
                    model.EntrustType = "认购";
                }
                else
                {
                    model.EntrustType = "认沽";
                }

                if (ce.EntrustBs.ToString().Equals("1"))
                {
                    model.BuyOrSale = "买入";
                }
                else
                {
                    model.BuyOrSale = "卖出";
                }

                if (ce.CoveredFlag.ToString().Equals("1"))
                {
                    model.CoveredProperty = "备兑";
                }
                else
                {
                    model.CoveredProperty = "非备兑";
                }
                // The price fields use default number formatting, while DealMoney is fixed to two
                // decimals.
                model.DealPrice = ce.OptBusinessPrice.ToString();
                model.DealAmount = ce.BusinessAmount.ToString();
                model.DealMoney = ce.BusinessBalance.ToString("0.00");
                model.EntrustNum = ce.EntrustNo.ToString();
                model.EntrustPrice = ce.OptEntrustPrice.ToString();
                model.EntrustAmount = ce.EntrustAmount.ToString();
                String entrustTime = ce.EntrustTime.ToString();
                if (Int32.Parse(entrustTime.Substring(0, 1)) > 2)
                {
                    entrustTime = "0" + entrustTime;
                }
                model.EntrustTime = System.DateTime.Now.ToString("yyyy-MM-dd ") + entrustTime.Substring(0, 2) + ":" + entrustTime.Substring(2, 2) + ":" + entrustTime.Substring(4, 2);
                model.DealNum = ce.BusinessId;
                
                    // Rows are added through the dispatcher one by one, so they land after Clear
                    // has run and after this method returns. When called from the tick handler the
                    // adds queue behind that call; adds queued by an earlier rebuild are skipped
                    // once a newer rebuild has started.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (version == rebuildVersion)
                        {
                            dealDetailColletcion.Add(model);
                        }
                    }));

            }
        }

        public void RefreshClick()
        {
            CommonOptionDealTableFilter tf = TradeUtility.getInstance().GetOptionTradeDealList(currentHandleId);
            this.DealTables = tf.DealTables;
            tf.EventName -= UpdateDealTablesTickData;
            tf.EventName += UpdateDealTablesTickData;
            InitDataGridT();
        }

        /// <summary>
        /// Always appends the incoming deal, with no check against existing BusinessId values, then
        /// rebuilds the whole grid on the UI thread.
        /// </summary>
        public void UpdateDealTablesTickData(CommonDealTable dealTable)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.DealTables.Add(dealTable);
                InitDataGridT();
            }));
        }
    }
}
