/*
 * Keeps the current day's option orders in step with the trade service and turns each order record
 * into display rows for two bound collections: one with every order and one with the orders whose
 * withdraw flag is not "0". The first load, RefreshClick and the update-event handler each either
 * replace or patch the shared EntrustTables list and then call InitEntrustTables, which rebuilds
 * both collections from scratch. Subscription to the event aggregator happens once, on first load.
 * Rebuilds triggered by user-change messages or order updates are posted to the WPF dispatcher, so
 * those collection changes happen on the UI thread.
 */
using System;
using System.Collections.Generic;
using HSUCF.WPF.Core;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using System.Collections.ObjectModel;
using System.Windows;
using Prironor.DataModel.Common;
using OptionsCommonLibs;

namespace OptionsTradingInfo
{
    /// <summary>
    /// Receives IUserMgrBase messages through the event aggregator once InitPage has subscribed it;
    /// each such message causes a full re-fetch of the order list.
    /// </summary>
    public class CapitalStockViewModel : ViewModelBase, IHandle<IUserMgrBase>
    {
        /// <summary>
        /// Every displayable order, newest first. The same instance is kept after the first build
        /// and is cleared and refilled on each rebuild, so a binding made to it keeps seeing
        /// updates.
        /// </summary>
        public ObservableCollection<CurrentDayEntrustModel> dataGridEntrustColletcion { get { return GetValue(() => dataGridEntrustColletcion); } set { SetValue(() => dataGridEntrustColletcion, value); } }
        /// <summary>
        /// Subset of the rows above whose WithdrawFlag is not "0". Both collections hold the same
        /// CurrentDayEntrustModel objects, not copies.
        /// </summary>
        public ObservableCollection<CurrentDayEntrustModel> entrustAbleToCancelColletcion { get { return GetValue(() => entrustAbleToCancelColletcion); } set { SetValue(() => entrustAbleToCancelColletcion, value); } }
        /// <summary>
        /// Raw order records that both display collections are rebuilt from. This list is replaced
        /// on refresh, patched by the update handler, and sorted in place by InitEntrustTables.
        /// </summary>
        public List<CommonEntrustTable> EntrustTables = new List<CommonEntrustTable>();

        /// <summary>
        /// Identifier passed to GetOptionTradeEntrustList on every fetch.
        /// </summary>
        protected String currentHandleId = "CapitalStockViewModel";
        /// <summary>
        /// Set after the first InitPage run so that later Loaded events do not subscribe again or
        /// reload.
        /// </summary>
        private bool InitPageFlag = false;
        /// <summary>
        /// A new RelayCommand is built on every get; repeated Loaded events are harmless because
        /// InitPage checks InitPageFlag.
        /// </summary>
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
        /// Does the same fetch-and-attach work as RefreshClick, but only on the first call, and it
        /// also subscribes to the event aggregator.
        /// </summary>
        private void InitPage()
        {
            if (!InitPageFlag)
            {
                UcfContext.EventAggregator.Subscribe(this);
                CommonOptionEnturstTableFilter tf = TradeUtility.getInstance().GetOptionTradeEntrustList(currentHandleId);
                this.EntrustTables = tf.EntrustTables;
                // Removing the handler before adding it means the filter never holds it twice,
                // even when the same filter object is returned again. Removing a handler that was
                // never attached does nothing.
                tf.EventName -= UpdateEntrustTablesTickData;
                tf.EventName += UpdateEntrustTablesTickData;
                InitEntrustTables();
                InitPageFlag = true;
            }
        }

        /// <summary>
        /// Posts RefreshClick to the UI dispatcher because the message may come from another thread
        /// and the refresh rewrites the bound collections. The message content and srcHandleID are
        /// not used.
        /// </summary>
        public void MsgHandle(IUserMgrBase value, string srcHandleID = null)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                RefreshClick();
            }));
        }
        /// <summary>
        /// Merges one order update into EntrustTables on the UI thread. The code looks for a record
        /// with the same EntrustNo and copies four changing fields into it. If no record matches,
        /// the update is appended as a new record. Either way both display collections are rebuilt.
        /// </summary>
        private void UpdateEntrustTablesTickData(CommonEntrustTable entrustTable)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Updates whose EntrustOc is 'X' are dropped entirely: they neither patch an
                // existing record nor get appended.
                if (entrustTable.EntrustOc != 'X')
                {
                    foreach (CommonEntrustTable et in this.EntrustTables)
                    {
                        // Only the first record with this EntrustNo is updated. The early return
                        // stops the loop and skips the append below.
                        if (et.EntrustNo.Equals(entrustTable.EntrustNo))
                        {
                            et.BusinessAmount = entrustTable.BusinessAmount;
                            et.OptBusinessPrice = entrustTable.OptBusinessPrice;
                            et.EntrustStatus = entrustTable.EntrustStatus;
                            et.WithdrawFlag = entrustTable.WithdrawFlag;
                            InitEntrustTables();
                            return;
                        }
                    }
                    this.EntrustTables.Add(entrustTable);
                    InitEntrustTables();
                }
            }));
        }
        /// <summary>
        /// Replaces EntrustTables with a freshly fetched list, attaches the update handler to the
        /// returned filter, and rebuilds both collections. It runs on whichever thread calls it;
        /// MsgHandle always calls it through the dispatcher.
        /// </summary>
        public void RefreshClick()
        {
            CommonOptionEnturstTableFilter tf = TradeUtility.getInstance().GetOptionTradeEntrustList(currentHandleId);
            this.EntrustTables = tf.EntrustTables;
            tf.EventName -= UpdateEntrustTablesTickData;
            tf.EventName += UpdateEntrustTablesTickData;
            InitEntrustTables();
        }
        /// <summary>
        /// Passes the withdraw requests straight to the stock trade instance and returns its result
        /// dictionary unchanged. This method does not refresh the local lists.
        /// </summary>
        public Dictionary<int, CommonWithdrawReturn> CancelEntrust(List<CommonOptionWithdrawParameter> withdrawList)
        {
            return TradeUtility.getStockInstance().OptionWithdraw(withdrawList);
        }

        /// <summary>
        /// Rebuilds both display collections from EntrustTables. The source is sorted newest first,
        /// and each record with a non-zero EntrustTime becomes one row whose code fields are turned
        /// into display labels. A row is added to the cancellable collection only when its
        /// WithdrawFlag is not "0".
        /// </summary>
        private void InitEntrustTables()
        {
            // The collection is created only on the first build. After that it is cleared in place
            // so the bound instance stays the same.
            if (dataGridEntrustColletcion == null)
            {
                dataGridEntrustColletcion = new ObservableCollection<CurrentDayEntrustModel>();
            }
            else
            {
                dataGridEntrustColletcion.Clear();
            }
            if (entrustAbleToCancelColletcion == null)
            {
                entrustAbleToCancelColletcion = new ObservableCollection<CurrentDayEntrustModel>();
            }
            else
            {
                entrustAbleToCancelColletcion.Clear();
            }
            if (EntrustTables.Count > 0)
            {
                // Sorts in descending EntrustTime order because tab2 is compared with tab1. For
                // example, times 93015, 143005 and 101500 end up as 143005, 101500, 93015.
                EntrustTables.Sort(delegate(CommonEntrustTable tab1, CommonEntrustTable tab2) { return tab2.EntrustTime.CompareTo(tab1.EntrustTime); });
                foreach (CommonEntrustTable ce in this.EntrustTables)
                {
                    // Records with EntrustTime 0 produce no row in either collection.
                    if (ce.EntrustTime != 0)
                    {
                        CurrentDayEntrustModel cur = new CurrentDayEntrustModel();
                        cur.IsCheck = false;
                        cur.ExchangeType = ce.ExchangeType;
                        // EntrustTime is an HHMMSS number with no leading zero. For 93015 the
                        // first digit is 9, which is above 2, so it becomes "093015" and is shown
                        // as 09:30:15. For 143005 the first digit is 1, so it stays as it is and
                        // is shown as 14:30:05.
                        String entrustTime = ce.EntrustTime.ToString();
                        if (Int32.Parse(entrustTime.Substring(0, 1)) > 2)
                        {
                            entrustTime = "0" + entrustTime;
                        }
                        // The date part is today's local date from DateTime.Now, not a value from
                        // the record, so a record from another day would still show today's date.
                        cur.EntrustTime = System.DateTime.Now.ToString("yyyy-MM-dd ") + entrustTime.Substring(0, 2) + ":" + entrustTime.Substring(2, 2) + ":" + entrustTime.Substring(4, 2);
                        // Both exchange codes "1" and "10" map to the first market label, and both
                        // "2" and "20" map to the second. Any other code gives an empty market
                        // name.
                        if (ce.ExchangeType.Equals("1") || ce.ExchangeType.Equals("10"))
                        {
                            cur.MarketName = "上海股票期权";
                        }
                        else if (ce.ExchangeType.Equals("2") || ce.ExchangeType.Equals("20"))
                        {
                            cur.MarketName = "深圳股票期权";
                        }
                        else
                        {
                            cur.MarketName = "";
                        }
                        cur.EntrustNum = ce.EntrustNo.ToString();
                        cur.OptionCode = ce.OptionCode.ToString();
                        cur.OptionName = ce.OptionName.ToString();
                        // Any EntrustBs other than "1" is shown with the sell label.
                        if (ce.EntrustBs.ToString().Equals("1"))
                        {
                            cur.BuyOrSale = "买入";
                        }
                        else
                        {
                            cur.BuyOrSale = "卖出";
                        }
                        // An EntrustOc outside O, C, X and A leaves cur.EntrustOc unset.
                        if (ce.EntrustOc.ToString().Equals("O"))
                        {
                            cur.EntrustOc = "开仓";
                        }
                        else if (ce.EntrustOc.ToString().Equals("C"))
                        {
                            cur.EntrustOc = "平仓";
                        }
                        else if (ce.EntrustOc.ToString().Equals("X"))
                        {
                            cur.EntrustOc = "行权";
                        }
                        else if (ce.EntrustOc.ToString().Equals("A"))
                        {
                            cur.EntrustOc = "自动行权";
                        }
                        cur.EntrustPrice = ce.OptEntrustPrice.ToString("0.0000");
                        cur.DealAmount = ce.BusinessAmount.ToString();
                        cur.EntrustAmount = ce.EntrustAmount.ToString();
                        cur.DealAveragePrice = ce.OptBusinessPrice.ToString("0.0000");
                        // Maps the single-character entrust type code to its label. A code outside
                        // 0–9 and A–H leaves EntrustType unset.
                        if (ce.EntrustType.ToString().Equals("0"))
                        {
                            cur.EntrustType = "委托";
                        }
                        else if (ce.EntrustType.ToString().Equals("1"))
                        {
                            cur.EntrustType = "查询";
                        }
                        else if (ce.EntrustType.ToString().Equals("2"))
                        {
                            cur.EntrustType = "撤单";
                        }
                        else if (ce.EntrustType.ToString().Equals("3"))
                        {
                            cur.EntrustType = "补单";
                        }
                        else if (ce.EntrustType.ToString().Equals("4"))
                        {
                            cur.EntrustType = "确认";
                        }
                        else if (ce.EntrustType.ToString().Equals("5"))
                        {
                            cur.EntrustType = "大宗";
                        }
                        else if (ce.EntrustType.ToString().Equals("6"))
                        {
                            cur.EntrustType = "信用融资";
                        }
                        else if (ce.EntrustType.ToString().Equals("7"))
                        {
                            cur.EntrustType = "信用融券";
                        }
                        else if (ce.EntrustType.ToString().Equals("8"))
                        {
                            cur.EntrustType = "信用平仓";
                        }
                        else if (ce.EntrustType.ToString().Equals("9"))
                        {
                            cur.EntrustType = "信用交易";
                        }
                        else if (ce.EntrustType.ToString().Equals("A"))
                        {
                            cur.EntrustType = "撤单补单";
                        }
                        else if (ce.EntrustType.ToString().Equals("B"))
                        {
                            cur.EntrustType = "改单";
                        }
                        else if (ce.EntrustType.ToString().Equals("C"))
                        {
                            cur.EntrustType = "组合买卖";
                        }
                        else if (ce.EntrustType.ToString().Equals("D"))
                        {
                            cur.EntrustType = "组合转换";
                        }
                        else if (ce.EntrustType.ToString().Equals("E"))
                        {
                            cur.EntrustType = "组合撤销";
                        }
                        else if (ce.EntrustType.ToString().Equals("F"))
                        {
                            cur.EntrustType = "Manual Match";
                        }
                        else if (ce.EntrustType.ToString().Equals("G"))
                        {
                            cur.EntrustType = "期权强制平仓";
                        }
                        else if (ce.EntrustType.ToString().Equals("H"))
                        {
                            cur.EntrustType = "强制平仓";
                        }
                        // Any CoveredFlag other than "1" is shown with the non-covered label.
                        if (ce.CoveredFlag.ToString().Equals("1"))
                        {
                            cur.CoveredProperty = "备兑";
                        }
                        else
                        {
                            cur.CoveredProperty = "非备兑";
                        }
                        // Maps the single-character status code to its label. A code not listed
                        // here leaves Status unset.
                        if (ce.EntrustStatus.ToString().Equals("0"))
                        {
                            cur.Status = "未报";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("1"))
                        {
                            cur.Status = "待报";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("2"))
                        {
                            cur.Status = "已报";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("3"))
                        {
                            cur.Status = "已报待撤";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("4"))
                        {
                            cur.Status = "部成待撤";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("5"))
                        {
                            cur.Status = "部撤";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("6"))
                        {
                            cur.Status = "已撤";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("7"))
                        {
                            cur.Status = "部成";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("8"))
                        {
                            cur.Status = "已成";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("9"))
                        {
                            cur.Status = "废单";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("A"))
                        {
                            cur.Status = "已报待改(港股)";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("B"))
                        {
                            cur.Status = "预埋单撤单(港股)";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("C"))
                        {
                            cur.Status = "正报";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("D"))
                        {
                            cur.Status = "撤废";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("E"))
                        {
                            cur.Status = "部成待改(港股)";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("F"))
                        {
                            cur.Status = "预埋单废单(港股)";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("G"))
                        {
                            cur.Status = "单腿成交";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("H"))
                        {
                            cur.Status = "待审核(港股)";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("J"))
                        {
                            cur.Status = "复核未通过(港股)";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("M"))
                        {
                            cur.Status = "Wait for Confirming";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("S"))
                        {
                            cur.Status = "已报待改";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("T"))
                        {
                            cur.Status = "部成待改";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("U"))
                        {
                            cur.Status = "已确认待撤";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("V"))
                        {
                            cur.Status = "已确认";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("W"))
                        {
                            cur.Status = "待确认";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("X"))
                        {
                            cur.Status = "预成交";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("Y"))
                        {
                            cur.Status = "购回待确认";
                        }
                        else if (ce.EntrustStatus.ToString().Equals("Z"))
                        {
                            cur.Status = "已购回";
                        }
                        cur.Reamrk = "";
                        cur.OptPriceStep = "0.0001";
                        cur.WithdrawFlag = ce.WithdrawFlag.ToString();
                        // This filter is the only thing that decides whether a row can be
                        // cancelled. The same row object is also added to the full collection
                        // below.
                        if (!ce.WithdrawFlag.ToString().Equals("0"))
                        {
                            entrustAbleToCancelColletcion.Add(cur);
                        }
                        dataGridEntrustColletcion.Add(cur);
                    }
                }
            }
            else
            {
                // Both collections were already emptied or newly created above, so clearing them
                // again here makes no difference to the result.
                dataGridEntrustColletcion.Clear();
                entrustAbleToCancelColletcion.Clear();
            }
        }
    }
}
