/*
 * Builds and maintains an options quote board in which each row pairs the call and the put that
 * share an underlying, month, strike and expiry end date. The rows are built once from cached
 * market snapshots by RefreshHqByKey. The selected underlying and month filter them into a source
 * list, and QuotesUpdate copies that list into the bound DisplayTQuotes rows. A code-to-row
 * dictionary lets pushed quotes, holdings and exchange status find the visible row by either the
 * call code or the put code. The constructor wires those feeds, then InitData picks an underlying,
 * then UnderlyingCodeChanged picks a month, then OptionUnderlyingChonged loads, subscribes and
 * queries that month's contracts. Feed handlers may run off the UI thread, so they apply changes
 * to bound rows through Invoke.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Dock.Layout;
using QUABERIX.Common.Models;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.KLines;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// 分时行情操作逻辑
    /// </summary>
    public class NTQuotesVm : INotifyPropertyChanged
    {
        /// <summary>
        /// Property setters pass literal names here, and each name must match the binding path used
        /// in the view, or the view will not refresh.
        /// </summary>
        public void OnPropertyChanged(string Name)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }
        /// <summary>
        /// Raised synchronously on whatever thread changes the property; feed handlers route their
        /// bound changes through Invoke so that happens on the UI thread.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 当前用户
        /// </summary>
        private UserBase _user = null;
        /// <summary>
        /// KEY：期权合约，VALUE：显示行
        /// </summary>
        private ConcurrentDictionary<string, TQuoteDisplayInfo> _allTQuotesConInfo = new ConcurrentDictionary<string, TQuoteDisplayInfo>();
        /// <summary>
        /// 所有期权行
        /// </summary>
        private List<TQuoteDisplayInfo> TQuotesConInfos = new List<TQuoteDisplayInfo>();
        /// <summary>
        /// 当前月份的期权行
        /// </summary>
        private List<TQuoteDisplayInfo> TQuotesListMain;

        /// <summary>
        /// This object is the subscription token for every ReqSubHq and ReqCancelSubHq call in this
        /// class, and its QuotePushReceived event feeds HQSnapshotRecv.
        /// </summary>
        public QuoteSubscriber quoteSubscriber { get; set; }

        private Prironor.Plugin.HQ.Model.TQuoteIndex _tQuoteIndex;
        /// <summary>
        /// Assigning a different value re-copies the current month's rows into the display,
        /// reapplies exchange status, and re-reads holdings when the value is INDEX_QUOTE.
        /// Assigning the same value does nothing.
        /// </summary>
        public Prironor.Plugin.HQ.Model.TQuoteIndex TQuoteIndex
        {
            get { return _tQuoteIndex; }
            set
            {
                if (_tQuoteIndex != value)
                {
                    _tQuoteIndex = value;
                    // Before the first month is loaded, TQuotesListMain is null, so QuotesUpdate
                    // returns at once and the display stays as it was.
                    this.QuotesUpdate(this.TQuotesListMain);
                    this.RefreshExchangeStatus();

                    if (_tQuoteIndex == TQuoteIndex.INDEX_QUOTE)
                    {
                        this.QryPostion();
                    }
                }
            }
        }
        ObservableCollection<TQuoteDisplayInfo> displayTQuotes = new ObservableCollection<TQuoteDisplayInfo>();
        /// <summary>
        /// QuotesUpdate overwrites these rows in place, adding or removing only the surplus, so a
        /// bound grid keeps its existing items. The setter replaces the whole collection.
        /// </summary>
        public ObservableCollection<TQuoteDisplayInfo> DisplayTQuotes
        {
            get { return displayTQuotes; }
            set { displayTQuotes = value; OnPropertyChanged("DisplayTQuotes"); }
        }
        ObservableCollection<OptionUnderlying> targetCodes = new ObservableCollection<OptionUnderlying>();

        /// <summary>
        ///     标的物Coede
        /// </summary>
        public ObservableCollection<OptionUnderlying> TargetCodes
        {
            get { return targetCodes; }
            set { targetCodes = value; OnPropertyChanged("TargetCodes"); }
        }

        OptionUnderlying selectedCode;

        /// <summary>
        /// The old subscription is cancelled before the new value is stored, because the previous
        /// SubjectCode is unavailable once selectedCode is overwritten. Months and rows are not
        /// reloaded here; callers run UnderlyingCodeChanged afterwards. The change notification is
        /// raised even when the value is unchanged.
        /// </summary>
        public OptionUnderlying SelectedCode
        {
            get { return selectedCode; }
            set
            {
                if (selectedCode != value)
                {
                    // An empty or whitespace SubjectCode is never sent to the subscription
                    // service, whether for cancelling or for subscribing.
                    if (!string.IsNullOrWhiteSpace(selectedCode?.SubjectCode))
                    {
                        ClientService.GetInstance().ReqCancelSubHq(this.quoteSubscriber, selectedCode?.SubjectCode,
                            selectedCode?.ExchangeType);
                    }

                    selectedCode = value;
                    if (!string.IsNullOrWhiteSpace(selectedCode?.SubjectCode))
                    {
                        ClientService.GetInstance().ReqSubHq(this.quoteSubscriber, selectedCode?.SubjectCode,
                            selectedCode?.ExchangeType);
                    }
                }
                OnPropertyChanged("SelectedCode");
            }
        }
        private OptionMonth _defaultMonth;
        /// <summary>
        /// A null assignment is ignored, so the previous month is kept, for example when an
        /// underlying has no months. Setting a month does not reload the rows;
        /// OptionUnderlyingChonged does that.
        /// </summary>
        public OptionMonth DefaultMonth
        {
            get { return _defaultMonth; }
            set { if (value != null) { _defaultMonth = value; OnPropertyChanged("DefaultMonth"); } }
        }

        OptionMonth _listSelectedMonth;
        /// <summary>
        /// This second month selection is kept equal to DefaultMonth by the two month commands and
        /// by UnderlyingCodeChanged.
        /// </summary>
        public OptionMonth ListSelectedMonth
        {
            get { return _listSelectedMonth; }
            set
            {
                if (_listSelectedMonth != value)
                {
                    _listSelectedMonth = value;
                    OnPropertyChanged("ListSelectedMonth");
                }
            }
        }
        ObservableCollection<OptionMonth> allMonth = new ObservableCollection<OptionMonth>();
        /// <summary>
        ///     期权月份
        /// </summary>
        public ObservableCollection<OptionMonth> AllMonth
        {
            get { return allMonth; }
            set { allMonth = value; OnPropertyChanged("AllMonth"); }
        }

        /// <summary>
        /// 当前标的物
        /// </summary>
        string _instrumentID;
        /// <summary>
        /// 标的物Code名称
        /// </summary>
        string underlyingName;
        /// <summary>
        /// Set only when the month's InstrumentID differs from the last one shown, so switching
        /// months under the same instrument leaves the name unchanged.
        /// </summary>
        public string UnderlyingName
        {
            get { return underlyingName; }
            set
            {
                if (underlyingName != value)
                {
                    underlyingName = value;
                    OnPropertyChanged("UnderlyingName");
                }
            }
        }
        double _lastPrice;
        /// <summary>
        /// Holds the underlying's last price. FmtDisPlayInfo compares it with each strike to pick
        /// row backgrounds, and it is reset to 0 when the underlying changes.
        /// </summary>
        public double LastPrice
        {
            get { return _lastPrice; }
            set
            {
                if (_lastPrice != value)
                {
                    _lastPrice = value;
                    OnPropertyChanged("LastPrice");
                }
            }
        }
        double _changePrice;
        public double ChangePrice
        {
            get { return _changePrice; }
            set
            {
                if (_changePrice != value)
                {
                    _changePrice = value;
                    OnPropertyChanged("ChangePrice");
                }
            }
        }
        double _changePercent;
        public double ChangePercent
        {
            get { return _changePercent; }
            set
            {
                if (_changePercent != value)
                {
                    _changePercent = value;
                    OnPropertyChanged("ChangePercent");
                }
            }
        }
        private SolidColorBrush _tgForground;
        /// <summary>
        /// HQSnapshotRecv sets this to GreenColor when ChangePrice is negative and to RedColor
        /// otherwise, so a zero change shows red.
        /// </summary>
        public SolidColorBrush TgForground
        {
            get { return _tgForground; }
            set { if (_tgForground != value) { _tgForground = value; OnPropertyChanged("TgForground"); } }
        }
        TQuoteDisplayInfo _tQuoteDisplayInfoSelected;
        /// <summary>
        /// Bound to the grid selection. MouseLeftUpCommand_Execute reads its CallCode and PutCode
        /// to request fresh quotes.
        /// </summary>
        public TQuoteDisplayInfo TQuoteDisplayInfoSelected
        {
            get { return _tQuoteDisplayInfoSelected; }
            set
            {
                if (_tQuoteDisplayInfoSelected != value)
                {
                    this._tQuoteDisplayInfoSelected = value;
                    OnPropertyChanged("TQuoteDisplayInfoSelected");
                }
            }
        }
        /// <summary>
        /// Every read of this property builds a new RelayCommand. The command parameter is ignored
        /// and the current SelectedCode is used.
        /// </summary>
        public ICommand UnderlyingCodeChangedCommand
        {
            get
            {
                return new RelayCommand<object>((c) =>
                {
                    this.UnderlyingCodeChanged(this.SelectedCode);
                });
            }
        }
        /// <summary>
        /// The parameter is only type-checked; the month actually loaded is DefaultMonth, after the
        /// list selection has been synced to it.
        /// </summary>
        public ICommand MonthChangedCommand
        {
            get
            {
                return new RelayCommand<object>((c) =>
                {
                    if (!(c is OptionMonth))
                        return;
                    if (ListSelectedMonth != DefaultMonth)
                        ListSelectedMonth = DefaultMonth;
                    this.OptionUnderlyingChonged(DefaultMonth);
                });
            }
        }
        /// <summary>
        /// Only mirrors the list selection into DefaultMonth. Rows are not reloaded here, and a
        /// null ListSelectedMonth is dropped by the DefaultMonth setter.
        /// </summary>
        public ICommand ListMonthChangedCommand
        {
            get
            {
                return new RelayCommand<object>((c) =>
                {
                    if (!(c is OptionMonth))
                        return;
                    if (DefaultMonth != ListSelectedMonth)
                        DefaultMonth = ListSelectedMonth;
                });
            }
        }
        /// <summary>
        /// Handles a single click on a grid row; see MouseLeftUpCommand_Execute.
        /// </summary>
        public ICommand MouseLeftUpCommand
        {
            get
            {
                return new RelayCommand<object>(MouseLeftUpCommand_Execute);
            }
        }
        /// <summary>
        /// Handles a double click on a grid cell; see MouseDoubleClickCommand_Execute.
        /// </summary>
        public ICommand MouseDoubleClickCommand
        {
            get
            {
                return new RelayCommand<object>(MouseDoubleClickCommand_Execute);
            }
        }
        /// <summary>
        /// Turns a double-clicked cell into an EntrustHq request. The column position chooses the
        /// call or put side, and the column header chooses a direction and price. If a direction
        /// was chosen, the trading panel is opened and the request is published. Otherwise the
        /// trade plugin is opened on the contract.
        /// </summary>
        private void MouseDoubleClickCommand_Execute(object c)
        {
            ExCommandParameter param = c as ExCommandParameter;
            // The grid passes an ExCommandParameter whose Parameter is the clicked row; anything
            // that is not a row ends the command.
            TQuoteDisplayInfo info = param.Parameter as TQuoteDisplayInfo;
            if (info == null)
            {
                return;
            }
            EntrustHq eh = new EntrustHq();


            HsDataGrid dataGrid = ((param.Sender as HsDataGrid) as HsDataGrid);

            DataGridCellInfo ci = dataGrid.CurrentCell;
            // A double click outside a cell leaves no current column, so nothing is published.
            if (ci.Column == null) { return; }
            string headKey = ci.Column?.Header as string;

            eh.Type = EntrustHqType.DblClickQuote;
            eh.ExchangeType = info.ExchangeType;
            // Columns are split by display index at half the column count, with the middle column
            // on the call side. With 21 columns, Count/2 is 10, so indexes 0 to 10 use the call
            // contract and 11 to 20 use the put contract.
            if (dataGrid.CurrentColumn.DisplayIndex <= dataGrid.Columns.Count / 2)
            {

                eh.Code = info.CallCode;

                // Missing quote info yields 0 prices rather than failing.
                eh.LastPx = info.CallCodeInfo?.LastPx ?? 0;
                eh.SalePx = info.CallCodeInfo?.SalePx ?? 0;
                eh.BuyPx = info.CallCodeInfo?.BuyPx ?? 0;

            }
            else
            {
                eh.Code = info.PutCode;
                eh.LastPx = info.PutCodeInfo?.LastPx ?? 0;
                eh.SalePx = info.PutCodeInfo?.SalePx ?? 0;
                eh.BuyPx = info.PutCodeInfo?.BuyPx ?? 0;
            }

            // Headers are matched against localized resource strings, so the comparison depends on
            // the grid using these same resources for its column headers.
            if (headKey == ResourceUtility.LoadString("STR_NTMarket_OptionBidColumn_buyOpenPrice") ||
                headKey == ResourceUtility.LoadString("STR_NTMarket_OptionBidColumn_buyAmount"))
            {
                eh.TradeDirection = '1';
                // This direction entrusts at the sale price, and the other direction entrusts at
                // the buy price.
                eh.EntrustPx = eh.SalePx;
            }
            else if (headKey == ResourceUtility.LoadString("STR_NTMarket_OptionBidColumn_sellOpenPrice") ||
                     headKey == ResourceUtility.LoadString("STR_NTMarket_OptionBidColumn_sellAmount"))
            {
                eh.TradeDirection = '2';
                eh.EntrustPx = eh.BuyPx;
            }

            // TradeDirection holds '1' or '2' only if one of the header branches above assigned
            // it; any other column falls through to opening the trade plugin.
            if (eh.TradeDirection == '1' || eh.TradeDirection == '2')
            {
                //打开交易界面
                OpenPlugined o = new OpenPlugined(600);
                // OpenPlugined is published before the EntrustHq, so the panel is requested first
                // and the price request follows.
                UcfContext.EventAggregator.Publish(o);
                UcfContext.EventAggregator.Publish(eh);
            }
            else
            {
                OnSelectTQuote(eh.Code, eh.ExchangeType, true);
            }
        }
        /// <summary>
        /// On a single click, requests fresh quotes for both contracts of the selected row,
        /// publishes an EntrustHq with the side and price picked from the clicked cell, and points
        /// an already-open floating trade plugin at that contract.
        /// </summary>
        private void MouseLeftUpCommand_Execute(object c)
        {
            HsDataGrid dataGrid = ((c as ExCommandParameter).Sender as HsDataGrid) as HsDataGrid;
            TQuoteDisplayInfo info = dataGrid.SelectedItem as TQuoteDisplayInfo;
            if (info == null)
            {
                return;
            }

            // These queries read TQuoteDisplayInfoSelected, the bound selection, while the rest of
            // the method works from the grid's SelectedItem.
            ClientService.GetInstance().ReqQuoteQry(TQuoteDisplayInfoSelected.CallCode, TQuoteDisplayInfoSelected.ExchangeType);
            ClientService.GetInstance().ReqQuoteQry(TQuoteDisplayInfoSelected.PutCode, TQuoteDisplayInfoSelected.ExchangeType);
            EntrustHq eh = new EntrustHq();
            eh.Type = EntrustHqType.ClickQuote;
            eh.ExchangeType = info.ExchangeType;

            // When no column is current, the quote queries above have already been sent, but
            // nothing is published.
            if (dataGrid.CurrentColumn == null)
            {
                return;
            }
            // Uses the same half-of-columns split as the double-click handler to choose the call
            // or put side.
            if (dataGrid.CurrentColumn.DisplayIndex <= dataGrid.Columns.Count / 2)
            {

                eh.Code = info.CallCode;

                eh.LastPx = info.CallCodeInfo?.LastPx ?? 0;
                eh.SalePx = info.CallCodeInfo?.SalePx ?? 0;
                eh.BuyPx = info.CallCodeInfo?.BuyPx ?? 0;


            }
            else
            {
                eh.Code = info.PutCode;
                eh.LastPx = info.PutCodeInfo?.LastPx ?? 0;
                eh.SalePx = info.PutCodeInfo?.SalePx ?? 0;
                eh.BuyPx = info.PutCodeInfo?.BuyPx ?? 0;
            }
            DataGridCellInfo h = dataGrid.CurrentCell;
            if (h.Column == null) { return; }
            string Header = h.Column?.Header as string;

            string s1 = h.Column.Header.ToString();
            // Headers here are compared with the strings held by TQGlobalResourse, not with the
            // localized keys the double-click handler uses.
            if (Header == TQGlobalResourse.GetInstance().strSalePx || Header == TQGlobalResourse.GetInstance().strSaleVol)
            {
                eh.TradeDirection = '1';
                eh.EntrustPx = eh.SalePx;
            }
            else if (Header == TQGlobalResourse.GetInstance().strBuyPx || Header == TQGlobalResourse.GetInstance().strBuyVol)
            {
                eh.TradeDirection = '2';
                eh.EntrustPx = eh.BuyPx;
            }

            // Unlike the double click, the request is published even when no direction was set;
            // passing false to OnSelectTQuote never opens the plugin.
            UcfContext.EventAggregator.Publish(eh);
            OnSelectTQuote(eh.Code, eh.ExchangeType, false);
        }
        #region 构造行情


        /// <summary>
        /// 构造函数
        /// </summary>
        public NTQuotesVm()
        {
            // The subscriber must exist before InitData, because the SelectedCode setter and
            // OptionUnderlyingChonged pass it to every subscription call.
            this.quoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = GlobalResourse.GetInstance().TQRecvKEY
            };
            // Removing the handler before adding it stops this instance from being subscribed
            // twice to the same event.
            quoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            quoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            // The theme handler is added without a preceding removal, unlike the other handlers.
            ConfigManager.GetInstance().MtThemeChangeNofity += new Action<MtTheme>(OnThemeChange);

            // Hold pushes update a single contract's holding cells; see OnRspQryHold.
            ClientService.GetInstance().RspQryHoldNotify -= OnRspQryHold;
            ClientService.GetInstance().RspQryHoldNotify += OnRspQryHold;


            ClientService.GetInstance().ExchangeStatusNotify -= OnExchangeStatus;
            ClientService.GetInstance().ExchangeStatusNotify += OnExchangeStatus;
            // Runs last, because it triggers subscriptions and holding queries that rely on the
            // handlers above.
            InitData();
        }
        /// <summary>
        ///初始化数据
        /// </summary>
        private void InitData()
        {
            // Set while TQuotesListMain and DefaultMonth are still null, so the setter's refreshes
            // return early. If the value actually changes, the holding query runs against an empty
            // row dictionary.
            this.TQuoteIndex = TQuoteIndex.INDEX_QUOTE;

            // All source rows are built here, one market key at a time; the second argument limits
            // each key to one product type. OptionUnderlyingChonged can only find rows that were
            // added by these calls.
            this.RefreshHqByKey("IO", ProductType.PtSopt);
            this.RefreshHqByKey("MO", ProductType.PtSopt);
            this.RefreshHqByKey(QYFuTeServer.GetInstance().GetIHQKey(), ProductType.PtFopt);
            this.RefreshHqByKey(QYFuTeServer.GetInstance().GetMHQKey(), ProductType.PtFopt);
            this.RefreshHqByKey(QYFuTeServer.GetInstance().GetHHQKey(), ProductType.PtFopt);

            this.RefreshHqByKey("10", ProductType.PtFopt);

            ClientService.GetInstance().UserChangeNotify -= UserChanged;
            ClientService.GetInstance().UserChangeNotify += UserChanged;

            // Copies the public underlying list into TargetCodes. For the two subject codes
            // checked, a TargetCode equal to the checked value in any letter case is rewritten
            // into a display label.
            foreach (OptionUnderlying item in PublicDataService.GetInstance().Underlying)
            {
                if (item.SubjectCode == TxConstants.XD_IO || item.SubjectCode == TxConstants.XD_MO)
                {
                    if (item.TargetCode.ToUpper() == "CIOT")
                    {
                        item.TargetCode = string.Format("{0} 非实时交割(GMT)", item.TargetCode, item.ExchangeName);
                    }
                }
                TargetCodes.Add(item);
            }
            TQuoteConfigInfo tqConfig = ConfigManager.GetInstance().TQuoteConfigInfo;
            // Restores the saved underlying. If it is no longer listed, or nothing was saved, the
            // first underlying is used, and that is null when the list is empty.
            if (!string.IsNullOrWhiteSpace(tqConfig.UnderlyingCode))
            {

                this.SelectedCode = this.TargetCodes.FirstOrDefault(x => x.SubjectCode == tqConfig.UnderlyingCode);
                if (this.SelectedCode == null)
                {
                    this.SelectedCode = this.TargetCodes.FirstOrDefault();
                }
            }
            else
            {
                this.SelectedCode = this.TargetCodes.FirstOrDefault();
            }
            // Setting SelectedCode only changes subscriptions, so months and rows are loaded
            // explicitly here, in this order.
            this.UnderlyingCodeChanged(this.SelectedCode);
            this.OptionUnderlyingChonged(this.DefaultMonth);
        }
        /// <summary>
        /// Converts cached snapshots of one product type into call/put rows and appends them to the
        /// full row list. A missing key adds nothing.
        /// </summary>
        private void RefreshHqByKey(string productNameKey, ProductType productType = ProductType.PtSopt)
        {
            var datas = PublicDataService.GetInstance().Market;
            ObservableCollection<RspQryHQSnapshot> opts;
            if (!datas.TryGetValue(productNameKey, out opts))
            {
                return;
            }
            // Groups by underlying, month, strike and expiry end date, so a call and a put with
            // the same four values fall into one group.
            var result = from x in opts
                             where x.ProductType == (ushort)productType
                             let opt = x
                             group x by new { opt.UnderlyingCode, opt.CurrMonth, opt.ExePrice, opt.ExeEndDate } into temp1
                             select temp1;
            foreach (var pair in result)
            {
                // Only groups with exactly two snapshots become rows. A strike listed on one side
                // only, or with more than two entries, is left out.
                if (pair.Count() == 2)
                {
                    TQuoteDisplayInfo info = new TQuoteDisplayInfo();
                    info.UnderlyingCode = pair.Key.UnderlyingCode;
                    info.CurrMonth = pair.Key.CurrMonth;
                    info.ExePriceNum = pair.Key.ExePrice;
                    info.ExeEndDate = pair.Key.ExeEndDate;
                    foreach (var item in pair)
                    {
                        // OptionsType '1' or 'C' fills the call side, and every other value fills
                        // the put side.
                        if (item.OptionsType == '1' || item.OptionsType == 'C')
                        {
                            info.SetCall(item);
                        }
                        else
                        {
                            info.SetPut(item);
                        }
                    }
                    this.TQuotesConInfos.Add(info);
                }
            }
        }
        /// <summary>
        /// 获取所有持仓
        /// </summary>
        /// <returns></returns>
        private List<RspQryHold> GetAllHold()
        {
            // Without a user, or for the one account ID tested here, holdings are fetched with an
            // empty filter. Otherwise they are fetched for the user and its TraderID. The result
            // may be null.
            List<RspQryHold> res = null;
            if (_user == null || _user?.AccountID == "181086")
            {
                res = ClientService.GetInstance().GetAllHolds("");
            }
            else
            {
                res = ClientService.GetInstance().GetHoldByUserBase(_user, _user.TraderID);
            }
            return res;
        }
        private void QryPostion()
        {
            // Cells are cleared first, so codes with no holdings end up blank rather than keeping
            // old numbers.
            ClearHoldNum();

            List<RspQryHold> holds = this.GetAllHold();
            if (holds == null) { return; }
            // Groups holdings by contract code and sums HoldAmount three ways. A hold can count
            // both in the Hedge '4' total and in its EntrustBs total, because the sums are
            // independent.
            var r = from x in holds
                    group x by new { code = x.EntrustCode };

            foreach (var item in r)
            {
                string code = item.Key.code;
                int covered = (from x in item where x.Hedge == '4' select x.HoldAmount).Sum();
                int rights = (from x in item where x.EntrustBs == '1' select x.HoldAmount).Sum();
                int lefts = (from x in item where x.EntrustBs == '2' select x.HoldAmount).Sum();

                TQuoteDisplayInfo info;
                // Only contracts that are currently displayed are written. Holdings for other
                // months are skipped until their rows are shown.
                if (this._allTQuotesConInfo.TryGetValue(code, out info))
                {

                    if (info.CallCode == code)
                    {
                        info.CallRVol = rights == 0 ? "" : rights.ToString();
                        info.CallOVol = lefts == 0 ? "" : lefts.ToString();
                        // A zero total shows as empty. Only the call side shows the Hedge '4'
                        // total, with a leading minus, for example 3 becomes "-3".
                        info.CallCVol = covered == 0 ? "" : string.Format("-{0}", covered);
                    }
                    if (info.PutCode == code)
                    {
                        info.PutRVol = rights == 0 ? "" : rights.ToString();
                        info.PutOVol = lefts == 0 ? "" : lefts.ToString();
                    }
                }
            }
        }
        private void ClearHoldNum()
        {
            // Iterates a snapshot of the values, so concurrent changes to the dictionary do not
            // disturb the loop.
            foreach (var item in _allTQuotesConInfo.Values.ToList())
            {
                //持仓
                item.CallRVol = "";
                item.CallOVol = "";
                item.CallCVol = "";
                item.PutRVol = "";
                item.PutOVol = "";
            }
        }
        /// <summary>
        /// 会话持仓消息
        /// </summary>
        /// <param name="hold"></param>
        private void OnRspQryHold(RspQryHold hold)
        {
            // A single hold message triggers a full recomputation of that code's totals from
            // GetAllHold, so repeated messages never add up twice.
            TQuoteDisplayInfo info;
            if (this._allTQuotesConInfo.TryGetValue((hold.EntrustCode), out info))
            {
                List<RspQryHold> currentHolds = this.GetAllHold()
                    .Where(x => x.EntrustCode == hold.EntrustCode)
                    .ToList();
                int covered = (from x in currentHolds where x.Hedge == '4' select x.HoldAmount).Sum();
                int rights = (from x in currentHolds where x.EntrustBs == '1' select x.HoldAmount).Sum();
                int lefts = (from x in currentHolds where x.EntrustBs == '2' select x.HoldAmount).Sum();
                // The sums are computed on the calling thread, and only the writes to the bound
                // row are queued to the UI thread.
                this.Invoke(() =>
                {
                    if (info.CallCode == hold.EntrustCode)
                    {
                        //持仓
                        info.CallRVol = rights == 0 ? "" : rights.ToString();
                        info.CallOVol = lefts == 0 ? "" : lefts.ToString();
                        info.CallCVol = covered == 0 ? "" : string.Format("-{0}", covered);
                    }
                    if (info.PutCode == hold.EntrustCode)
                    {
                        //持仓
                        info.PutRVol = rights == 0 ? "--" : rights.ToString();
                        info.PutOVol = lefts == 0 ? "--" : lefts.ToString();
                    }

                });
            }
        }



        #endregion

        #region 消息处理
        /// <summary>
        /// 用户切换消息【切换】
        /// </summary>
        /// <param name="userBase"></param>
        public void UserChanged(UserBase userBase)
        {
            // The user must be stored before QryPostion, because GetAllHold chooses its query from
            // _user.
            _user = userBase;
            this.QryPostion();
        }
        /// <summary>
        /// Applies a pushed exchange status to every displayed row. It only does so when the
        /// exchange type matches the current month and the month's SubjectCode starts with the text
        /// of the pushed ProductType.
        /// </summary>
        private void OnExchangeStatus(RspExchangeStatus res)
        {
            if (res == null)
            {
                return;
            }
            if (DefaultMonth == null)
            {
                return;
            }

            if (res.ExchangeType == this.DefaultMonth.ExchangeType)
            {
                if (DefaultMonth.SubjectCode.StartsWith(res.ProductType.ToString()))
                {
                    var statusInfo = TQGlobalResourse.GetInstance().GetFutuStatus(res.ExchStatus);
                    // Both sides of each row get the same status, since one status is pushed for
                    // the product as a whole.
                    foreach (var item in this._allTQuotesConInfo.Values.ToList())
                    {
                        item.CallStatus = statusInfo;
                        item.PutStatus = statusInfo;
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies the cached exchange status after the rows or the view change. The lookup goes
        /// first by exchange type and then by the first two characters of the month's SubjectCode,
        /// so a SubjectCode shorter than two characters makes Substring throw.
        /// </summary>
        private void RefreshExchangeStatus()
        {
            if (DefaultMonth == null)
            {
                return;
            }
            var exchangeStatus = PublicDataService.GetInstance().CodeTypeInfoDic;
            ConcurrentDictionary<string, RspExchangeStatus> tmpSubExchangeStatus;
            RspExchangeStatus tmpExchange;
            if (exchangeStatus.TryGetValue(this.DefaultMonth.ExchangeType, out tmpSubExchangeStatus))
            {
                if (tmpSubExchangeStatus.TryGetValue(this.DefaultMonth.SubjectCode.Substring(0, 2), out tmpExchange))
                {
                    var statusInfo = TQGlobalResourse.GetInstance().GetFutuStatus(tmpExchange.ExchStatus);
                    foreach (var item in this._allTQuotesConInfo.Values.ToList())
                    {
                        item.CallStatus = statusInfo;
                        item.PutStatus = statusInfo;
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the month list for a newly chosen underlying and picks its default month. Rows
        /// are reloaded only by OptionUnderlyingChonged, which this method does not call.
        /// </summary>
        private void UnderlyingCodeChanged(OptionUnderlying value)
        {

            if (value == null || string.IsNullOrWhiteSpace(value.SubjectCode))
            {
                return;
            }
            // Header prices are zeroed until a snapshot for the new month's instrument arrives.
            this.LastPrice = 0;
            this.ChangePrice = 0;
            this.ChangePercent = 0;
            //UI价格重置

            #region 标的物变化需要刷新月份
            if (!string.IsNullOrWhiteSpace(this.DefaultMonth?.InstrumentID))
            {
                // The old month's underlying subscription is dropped before DefaultMonth is
                // replaced, since its InstrumentID is needed for the cancel.
                ClientService.GetInstance().ReqCancelSubHq(this.quoteSubscriber, this.DefaultMonth.InstrumentID, this.DefaultMonth.ExchangeType);
            }
            // The new months are appended before the old ones are removed, so the bound list is
            // never empty partway through. Skip then jumps past the old entries: with 3 old and 4
            // new months, AllMonth briefly holds 7, and Skip(3) yields the first new month.
            var removeMonth = this.AllMonth.ToList();
            foreach (var item in PublicDataService.GetInstance().GetOptionMonth(value.SubjectCode))
            {
                this.AllMonth.Add(item);
            }
            TQuoteConfigInfo tqConfig = ConfigManager.GetInstance().TQuoteConfigInfo;
            if (!string.IsNullOrWhiteSpace(tqConfig.Month))
            {
                // The saved month is reused only if it belongs to this underlying. Otherwise the
                // first month of this underlying is used. With no months, the DefaultMonth setter
                // ignores null and keeps the previous month.
                this.DefaultMonth = this.AllMonth.FirstOrDefault(x => x.month == tqConfig.Month && x.SubjectCode == value.SubjectCode)
                    ?? this.AllMonth.Skip(removeMonth.Count).FirstOrDefault();
            }
            else
            {
                // With no months for this underlying, this yields null, and the DefaultMonth
                // setter keeps the previous month.
                this.DefaultMonth = this.AllMonth.Skip(removeMonth.Count).FirstOrDefault();
            }
            // Keeps the list selection in step with the month that was just chosen.
            this.ListSelectedMonth = this.DefaultMonth;
            #endregion


            // Removal runs only after the new month is chosen, so the Skip count above still
            // matches the old entries.
            foreach (var item in removeMonth)
            {
                this.AllMonth.Remove(item);
            }
        }

        /// <summary>
        /// Switches the board to one month. It cancels the previous rows' subscriptions, saves the
        /// choice, filters and sorts the source rows, copies them into the display, and reapplies
        /// holdings and status. It then subscribes the underlying, and on a background task queries
        /// and subscribes each option.
        /// </summary>
        private void OptionUnderlyingChonged(OptionMonth om)
        {
            // Cancels by the contract infos of the rows being replaced, so this must run before
            // TQuotesListMain is reassigned.
            if (this.TQuotesListMain != null && this.TQuotesListMain.Count > 0)
            {
                var ms = this.TQuotesListMain.Select(x => x.CallCodeInfo).ToList();
                var ms1 = this.TQuotesListMain.Select(x => x.PutCodeInfo).ToList();
                ClientService.GetInstance().ReqCancelSubHqList(this.quoteSubscriber, ms);
                ClientService.GetInstance().ReqCancelSubHqList(this.quoteSubscriber, ms1);
            }

            // A null month clears the saved selection and leaves the current rows displayed, with
            // their subscriptions already cancelled.
            if (om == null)
            {
                this.MonthChanged();
                ConfigManager.GetInstance().TQuoteConfigInfo.UnderlyingCode = "";
                ConfigManager.GetInstance().TQuoteConfigInfo.Month = "";
                return;
            }

            ConfigManager.GetInstance().TQuoteConfigInfo.UnderlyingCode = om.SubjectCode;
            ConfigManager.GetInstance().TQuoteConfigInfo.Month = om.month;

            // FmtAllTQDicInfo uses TryAdd, which never overwrites. Display rows are reused across
            // months, so without this clear an old code could keep pointing at a row that now
            // shows a different contract.
            this._allTQuotesConInfo.Clear();
            // Rows are matched by the month's InstrumentID and month, then ordered by CodeChange
            // and, within it, by numeric strike.
            var list = this.TQuotesConInfos.Where((x) => { return (x.UnderlyingCode == om.InstrumentID && x.CurrMonth == om.month); }).OrderBy(x => x.CodeChange).ThenBy((x) => { return x.ExePriceNum; }).ToList();

            this.TQuotesListMain = list;
            this.QuotesUpdate(list);
            this.QryPostion();
            this.RefreshExchangeStatus();
            if (this._instrumentID != om.InstrumentID)
            {
                this._instrumentID = om.InstrumentID;
                // For the two exchange types compared here, the header shows TargetCode; otherwise
                // it shows InstrumentID.
                if (om.ExchangeType == CT.OSE || om.ExchangeType == CT.HKE)
                {
                    this.UnderlyingName = om.TargetCode;
                }
                else
                {
                    this.UnderlyingName = om.InstrumentID;
                }
            }

            ClientService.GetInstance().ReqQuoteQry(om.InstrumentID, om.ExchangeType);
            ClientService.GetInstance().ReqSubHq(this.quoteSubscriber, om.InstrumentID, om.ExchangeType);
            // Per-contract queries and subscriptions run off the UI thread. The task reads
            // TQuotesListMain when it runs, not when it was queued.
            Task.Factory.StartNew(delegate
            {
                if (this.TQuotesListMain != null && this.TQuotesListMain.Count > 0)
                {
                    var ms = this.TQuotesListMain.Select(x => x.CallCodeInfo).ToList();
                    var ms1 = this.TQuotesListMain.Select(x => x.PutCodeInfo).ToList();
                    ClientService.GetInstance().ReqQuotaQry(ms);
                    ClientService.GetInstance().ReqQuotaQry(ms1);

                    ClientService.GetInstance().ReqSubHqList(this.quoteSubscriber, ms, false);
                    ClientService.GetInstance().ReqSubHqList(this.quoteSubscriber, ms1, false);
                }
                // Replays the last cached snapshot through the normal handler with isPush false,
                // so the board fills before any push arrives.
                RspQryHQSnapshot value = PublicDataService.GetInstance().GetLastHQ(om.SubjectCode, om.ExchangeType);
                if (value != null)
                {
                    this.HQSnapshotRecv(value, false);
                }
            });
        }

        /// <summary>
        /// Receives snapshots from the subscription push and from the replay above, on non-UI
        /// threads. A snapshot for the month's instrument updates the header and every row. Any
        /// other snapshot is treated as one option contract.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // Without a month there is nothing to match against, so snapshots are dropped.
            if (DefaultMonth == null) { return; }
            if (value.Code == DefaultMonth.InstrumentID)
            {
                this.Invoke(() =>
                {
                    this.LastPrice = value.LastPx;
                    this.ChangePrice = value.PxChange;
                    this.ChangePercent = value.PxChangeRate;
                    if (this.ChangePrice < 0)
                    {
                        this.TgForground = TQGlobalResourse.GetInstance().GreenColor;
                    }
                    else
                    {
                        this.TgForground = TQGlobalResourse.GetInstance().RedColor;
                    }
                    foreach (var item in this.DisplayTQuotes)
                    {
                        // Each row gets the new underlying price before the highlight is worked
                        // out.
                        item.UpdateUnderlyingPrice(value.LastPx);
                    }
                    if (this.DisplayTQuotes.Count == 0)
                    {
                        return;
                    }
                    // Every row equal to the smallest AvgPriceNum gets AvgColor, and ties are all
                    // highlighted. With values 1.2, 0.8 and 0.8, the two 0.8 rows are highlighted.
                    var avgMin = this.DisplayTQuotes.Min(x => x.AvgPriceNum);
                    foreach (var item in this.DisplayTQuotes)
                    {
                        if (item.AvgPriceNum == avgMin)
                        {
                            item.ExePirceBGBrush = TQGlobalResourse.GetInstance().AvgColor;
                        }
                        else
                        {
                            item.ExePirceBGBrush = TQGlobalResourse.GetInstance().AvgNormalColor;
                        }
                    }
                });
                return;
            }
            // The underlying's cached snapshot supplies the price base for the margin; if it is
            // missing, the base is 0 and CalcMargin returns 0.
            RspQryHQSnapshot t = PublicDataService.GetInstance().GetLastHQ(DefaultMonth.InstrumentID, DefaultMonth.ExchangeType);
            // Anything that is not a call goes through the put branch.
            if (value.GetOptionType() == OptionType.Call)
            {
                // The source row is updated directly, so a later QuotesUpdate, for example after a
                // theme change or a TQuoteIndex switch, copies current values into the display.
                TQuoteDisplayInfo info = this.TQuotesListMain.FirstOrDefault(x => x.CallCode == value.Code);
                info?.SetCall(value);
                var margin = CalcMargin(value.PrevSettlement, value.ContractUnit, value.ExePrice, t?.PreClosePx ?? 0, OptionType.Call);
                if (info != null)
                {
                    info.CallMargin = margin;
                }

                // TryGetValue sets info to null when the code is not displayed, so only visible
                // rows get a UI update.
                this._allTQuotesConInfo.TryGetValue(value.Code, out info);
                if (info != null)
                {
                    // The margin is computed once, before queueing, and the same value is written
                    // inside the UI callback.
                    this.Invoke(() =>
                    {
                        info?.SetCall(value);
                        if (info != null)
                        {
                            info.CallMargin = margin;
                        }
                    });
                }
            }
            else
            {
                TQuoteDisplayInfo info = this.TQuotesListMain.FirstOrDefault(x => x.PutCode == value.Code);
                info?.SetPut(value);
                var margin = CalcMargin(value.PrevSettlement, value.ContractUnit, value.ExePrice, t?.PreClosePx ?? 0, OptionType.Put);
                if (info != null)
                {
                    info.PutMargin = margin;
                }

                this._allTQuotesConInfo.TryGetValue(value.Code, out info);
                if (info != null)
                {
                    this.Invoke(() =>
                    {
                        info?.SetPut(value);
                        if (info != null)
                        {
                            info.PutMargin = margin;
                        }

                    });
                }
            }
        }
        /// <summary>
        /// 计算保证金
        /// </summary>
        /// <param name="PreSettle">昨结算价</param>
        /// <param name="ContractUnit">合约乘数</param>
        /// <param name="ExePrice">行权价格</param>
        /// <param name="StandardPrice">标的物价格</param>
        /// <returns></returns>
        private double CalcMargin(double PreSettle, double ContractUnit, double ExePrice, double StandardPrice, OptionType optionType)
        {
            // A missing or near-zero underlying price, below 1e-6, gives a margin of 0.
            if (StandardPrice < 0.000001)
            {
                return 0;
            }
            double m = 0;
            double OutVal = 0;
            // Call: OutVal is the amount by which the strike exceeds the underlying, or 0. With
            // PreSettle 0.1, underlying 3.0, strike 3.2 and unit 10000, OutVal is 0.2 and max(0.36
            // - 0.2, 0.21) is 0.21, so the margin is (0.1 + 0.21) × 10000 = 3100.
            if (OptionType.Call == optionType)
            {
                if (ExePrice - StandardPrice > 0)
                {
                    OutVal = ExePrice - StandardPrice;
                }
                else
                {
                    OutVal = 0;
                }
                m = 1 * (PreSettle + Math.Max(0.12 * StandardPrice - OutVal, 0.07 * StandardPrice)) * ContractUnit;
            }
            else if (OptionType.Put == optionType)
            {
                // Put: OutVal is the amount by which the underlying exceeds the strike, or 0, and
                // the per-unit value is capped at the strike. With PreSettle 0.05, underlying 3.0,
                // strike 2.8 and unit 10000: max(0.36 - 0.2, 0.196) is 0.196, so min(0.246, 2.8) ×
                // 10000 = 2460.
                if (StandardPrice - ExePrice > 0)
                {
                    OutVal = StandardPrice - ExePrice;
                }
                else
                {
                    OutVal = 0;
                }
                m = 1 * Math.Min(PreSettle + Math.Max(0.12 * StandardPrice - OutVal, 0.07 * ExePrice), ExePrice) * ContractUnit;
            }
            // An option type that is neither call nor put returns 0.
            return m;
        }

        /// <summary>
        /// Queues the action on the application's UI dispatcher and returns without waiting. Values
        /// captured by the action are read when it runs, not when it is queued.
        /// </summary>
        private void Invoke(Action con)
        {
            Application.Current.Dispatcher.BeginInvoke(con);
        }
        private void MonthChanged()
        {
        }
        /// <summary>
        /// Resizes DisplayTQuotes to match the list and overwrites rows by position. With 5
        /// displayed and 3 in the list, rows 0 to 2 are overwritten and 3 to 4 are removed. With 2
        /// displayed and 4 in the list, rows 0 to 1 are overwritten and two new rows are added.
        /// </summary>
        private void QuotesUpdate(List<TQuoteDisplayInfo> list)
        {
            // A null or empty list leaves the current display untouched.
            if (list == null || list.Count == 0)
            {
                this.MonthChanged();
                return;
            }
            List<TQuoteDisplayInfo> RemoveInfo = new List<TQuoteDisplayInfo>();
            int listCount = list.Count;
            int displayTQuotesCount = this.DisplayTQuotes.Count;
            // The loop runs to the larger count. Extra rows are collected and removed after the
            // loop, so the ElementAt positions stay valid while it runs.
            for (int i = Math.Max(listCount, displayTQuotesCount), j = 0; j < i; j++)
            {
                if (listCount <= displayTQuotesCount)
                {
                    if (j < listCount)
                    {
                        this.SetDisplayInfo(this.DisplayTQuotes.ElementAt(j), list.ElementAt(j));
                    }
                    else
                    {
                        RemoveInfo.Add(this.DisplayTQuotes.ElementAt(j));
                    }
                }
                else
                {
                    if (j < displayTQuotesCount)
                    {
                        this.SetDisplayInfo(this.DisplayTQuotes.ElementAt(j), list.ElementAt(j));
                    }
                    else
                    {
                        TQuoteDisplayInfo info = new TQuoteDisplayInfo();
                        this.DisplayTQuotes.Add(info);
                        this.SetDisplayInfo(info, list.ElementAt(j));
                    }
                }
            }
            RemoveInfo.ForEach(x => this.DisplayTQuotes.Remove(x));
            RemoveInfo.Clear();
            // After resizing, every displayed row is indexed under both its call code and its put
            // code, so either code finds the row.
            this.DisplayTQuotes.ToList().ForEach(FmtAllTQDicInfo);
        }
        private void FmtAllTQDicInfo(TQuoteDisplayInfo info)
        {
            // TryAdd keeps the first row stored for a code, which is why OptionUnderlyingChonged
            // clears the dictionary before calling QuotesUpdate.
            this._allTQuotesConInfo.TryAdd(info.CallCode, info);
            this._allTQuotesConInfo.TryAdd(info.PutCode, info);
        }
        private void SetDisplayInfo(TQuoteDisplayInfo info, TQuoteDisplayInfo other)
        {
            // Display rows are filled by copying field values, so source rows are never inserted
            // into the bound collection themselves.
            FmtDisPlayInfo(info, other);
        }

        private void FmtDisPlayInfo(TQuoteDisplayInfo info, TQuoteDisplayInfo other)
        {
            // Copies every displayed field from the source row. Colors and backgrounds are worked
            // out here from the copied change percent and the current LastPrice, so they only
            // change when QuotesUpdate runs again.
            info.ContractUnit = other.ContractUnit;
            info.Digits = other.Digits;
            info.FmtDigits = other.FmtDigits;
            info.ExePriceNum = other.ExePriceNum;
            info.ExePrice = other.ExePrice;
            info.ExeDate = other.ExeDate;
            info.ExeEndDate = other.ExeEndDate;
            info.CurrMonth = other.CurrMonth;
            info.ExchangeType = other.ExchangeType;
            info.ExeType = other.ExeType;
            info.CallCodeInfo = other.CallCodeInfo;
            info.PutCodeInfo = other.PutCodeInfo;

            info.CallBuyPrice = other.CallBuyPrice;
            info.CallBuyVol = other.CallBuyVol;
            info.CallChange = other.CallChange;
            info.CallChangePercent = other.CallChangePercent;
            info.CallCode = other.CallCode;
            info.CallDelta = other.CallDelta;
            info.CallGamma = other.CallGamma;
            info.CallIntrinsicValue = other.CallIntrinsicValue;
            info.CallLastPrice = other.CallLastPrice;
            info.CallLevel = other.CallLevel;
            info.CallOpenInterestVol = other.CallOpenInterestVol;
            info.CallPremiumPercent = other.CallPremiumPercent;
            info.CallRealLever = other.CallRealLever;
            info.CallRho = other.CallRho;
            info.CallSalePrice = other.CallSalePrice;
            info.CallSaleVol = other.CallSaleVol;
            info.CallTheta = other.CallTheta;
            info.CallTimeValue = other.CallTimeValue;
            info.CallVega = other.CallVega;
            info.CallVol = other.CallVol;
            // A negative change percent gives GreenColor; zero or positive gives RedColor.
            info.CallLastPxColor = info.CallChangePercent < 0 ? TQGlobalResourse.GetInstance().GreenColor : TQGlobalResourse.GetInstance().RedColor;
            // The background uses the theme brushes stored in TQGlobalResourse, which
            // OnThemeChange reloads.
            info.CallBackGroundBrush = LastPrice < info.ExePriceNum ? TQGlobalResourse.GetInstance().InTheMoneyBG : TQGlobalResourse.GetInstance().OutOfTheMoneyBG;
            info.CallMargin = other.CallMargin;
            info.CallStatus = other.CallStatus;
            info.CallRVol = other.CallRVol;
            info.CallOVol = other.CallOVol;
            info.CallCVol = other.CallCVol;
            info.CallImpliedVolatility = other.CallImpliedVolatility;

            info.PutBuyPrice = other.PutBuyPrice;
            info.PutBuyVol = other.PutBuyVol;
            info.PutChange = other.PutChange;
            info.PutChangePercent = other.PutChangePercent;
            info.PutCode = other.PutCode;
            info.PutDelta = other.PutDelta;
            info.PutGamma = other.PutGamma;
            info.PutIntrinsicValue = other.PutIntrinsicValue;
            info.PutLastPrice = other.PutLastPrice;
            info.PutLevel = other.PutLevel;
            info.PutOpenInterestVol = other.PutOpenInterestVol;
            info.PutPremiumPercent = other.PutPremiumPercent;
            info.PutRealLever = other.PutRealLever;
            info.PutRho = other.PutRho;
            info.PutSalePrice = other.PutSalePrice;
            info.PutSaleVol = other.PutSaleVol;
            info.PutTheta = other.PutTheta;
            info.PutTimeValue = other.PutTimeValue;
            info.PutVega = other.PutVega;
            info.PutVol = other.PutVol;
            info.PutLastPxColor = info.PutChangePercent < 0 ? TQGlobalResourse.GetInstance().GreenColor : TQGlobalResourse.GetInstance().RedColor;
            info.PutBackGroundBrush = LastPrice > info.ExePriceNum ? TQGlobalResourse.GetInstance().InTheMoneyBG : TQGlobalResourse.GetInstance().OutOfTheMoneyBG;
            info.PutMargin = other.PutMargin;
            info.PutStatus = other.PutStatus;
            info.PutRVol = other.PutRVol;
            info.PutOVol = other.PutOVol;
            info.PutImpliedVolatility = other.PutImpliedVolatility;
        }
        /// <summary>
        /// Locates the trade plugin by ID. With isOpen it opens the plugin docked, or activates it
        /// if its tab is not selected, and then retargets it. Without isOpen it only retargets an
        /// already open, floating plugin.
        /// </summary>
        private void OnSelectTQuote(string code, string exchangeType, bool isOpen = true)
        {
            PluginBase p = UcfContext.PluginOper.GetOpenedPlugins().FirstOrDefault(x => { return x.PluginID == PluginManager.TradePluginID; });
            if (isOpen)
            {
                if (p == null)
                {
                    p = UcfContext.PluginOper.OpenPlugin(new PluginOpenParam(PluginManager.TradePluginPath, PluginManager.TradePluginName, PluginManager.TradePluginID) { IsFloat = Convert.ToBoolean(false) });
                }
                else
                {
                    var anchorable = (p.LayoutContent as LayoutAnchorable);
                    if (anchorable != null && !(anchorable).IsSelected)
                    {
                        p.Activate();
                    }
                }
                var kLine = p as KLineFromQUABERIX;
                // Only a plugin of the K-line type checked here can be retargeted. The code is
                // uppercased and the exchange type is converted before SetCodeKey.
                kLine?.SetCodeKey(new QuoteCode(code.ToUpper(), exchangeType.SelfTypeToH5()));
            }
            else
            {
                if (p != null)
                {
                    if (p.IsFloat)
                    {
                        var kLinep = p as KLineFromQUABERIX;
                        kLinep?.SetCodeKey(new QuoteCode(code.ToUpper(), exchangeType.SelfTypeToH5()));
                    }
                }
            }
        }
        #endregion
        #region 消息回调

        /// <summary>
        /// 主题切换回调
        /// </summary>
        /// <param name="theme"></param>
        private void OnThemeChange(MtTheme theme)
        {
            // The two background brushes are reloaded from the new theme's resources and then
            // re-copied into every displayed row, because row brushes are assigned only during
            // QuotesUpdate.
            TQGlobalResourse.GetInstance().InTheMoneyBG = ResourceUtility.LoadResource<SolidColorBrush>("BG_TableGridClassBrush");
            TQGlobalResourse.GetInstance().OutOfTheMoneyBG = ResourceUtility.LoadResource<SolidColorBrush>("BG_PanelBackgroundBrush");
            this.QuotesUpdate(this.TQuotesListMain);
        }

        #endregion

    }
}
