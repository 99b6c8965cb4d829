/*
 * View model behind a K-line chart window: it tracks one instrument in currentData, keeps a
 * snapshot panel (Quota), five bid and five ask levels, a trade-row list and a set of pending
 * orders, and forwards bar data to the kLine view. The constructor hooks quote pushes and K-line
 * query results into the MsgHandle overloads. Each overload drops messages whose code, exchange or
 * line type no longer match currentData. UI commands (load, toggle, select code, drag end, close)
 * go through SubscribeQuota and QueryKLines. Init must run first, because QueryKLines sends no
 * request until currentData.isInited is set.
 */
namespace Prironor.Plugin.KLines
{
    using HSUCF.WPF.Core;
    using ModulusFE;
    using ModulusFE.LineStudies;
    using Prironor.Business.Core;
    using Prironor.Business.Core.MDDataInfo.Model;
    using Prironor.Business.Core.Services;
    using Prironor.Common.Public;
    using Prironor.Common.Utilities;
    using Prironor.DataModel.BusinessFrame;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq;
    using Prironor.DataModel.Hq.Request;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.KLines;
    using Prironor.DataModel.Rsponse;
    using Prironor.Log;
    using Prironor.Plugin.KLines.View;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Effects;

    /// <summary>
    /// KLine图数据处理
    /// </summary>
    public class KLineMode : INotifyPropertyChanged
    {
        /// <summary>
        /// K线图
        /// </summary>
        private KLine kLine;

        /// <summary>
        /// Backing field for BusAmtColor; the constructor sets it to white and nothing else shown
        /// here changes it.
        /// </summary>
        private Brush busAmtColor;

        /// <summary>
        /// Backing field for CurrItem; the constructor sets it to an empty TimeTradeInfo.
        /// </summary>
        private TimeTradeInfo currItem;

        /// <summary>
        /// Created once in the constructor. Later snapshots are copied into this same object by
        /// CopyQuota rather than replacing it, so the Quota setter, and its notification, only runs
        /// at construction.
        /// </summary>
        private RspQryHQSnapshot quota;

        /// <summary>
        /// 日K线数据
        /// </summary>
        private List<KLineInfo> kLineList;

        /// <summary>
        /// 最新K线
        /// </summary>
        private List<KLineInfo> latestKLines;

        /// <summary>
        /// 行情处理回调
        /// </summary>
        private Action<RspQryHQSnapshot> quotaHandler;

        /// <summary>
        /// 行情订阅者
        /// </summary>
        private QuoteSubscriber quoteSubscriber;

        /// <summary>
        /// 内部委托字典
        /// </summary>
        internal Dictionary<string, RspQryOrder> pendingOrders;

        /// <summary>
        /// 当前数据
        /// </summary>
        internal CurrenData currentData;

        /// <summary>
        /// Raised by NotifyPropertyChanged for the three notifying properties; the collection
        /// properties below raise nothing when reassigned.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性变化通知
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // With no subscribers the notification is skipped rather than invoked on null.
            if (PropertyChanged != null)
            {
               PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Trade rows: MsgHandle(RspQryHQSnapshot) appends one per snapshot with a nonzero
        /// LastAmount, and QueryKLines clears the list on every query.
        /// </summary>
        private ObservableCollection<TimeTradeInfo> hqInfoList;

        /// <summary>
        /// Bid levels, filled with exactly five entries by the constructor and never replaced, so
        /// the handlers can index 0 to 4 directly.
        /// </summary>
        private ObservableCollection<FiveQuota> buyFive;

        /// <summary>
        /// Ask levels; same five-entry layout as buyFive, updated in parallel by the quote
        /// handlers.
        /// </summary>
        private ObservableCollection<FiveQuota> saleFive;

        /// <summary>
        /// Colour for the trade amount display, exposed for binding; it starts as white.
        /// </summary>
        public Brush BusAmtColor
        {
            get
            {
               return busAmtColor;
            }
            set
            {
                busAmtColor = value;
                // The property name passed to the notification comes from a run-time string
                // lookup, so a binding only refreshes if that string matches the property's name.
                NotifyPropertyChanged(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(756));
            }
        }

        public TimeTradeInfo CurrItem
        {
            get
            {
               return currItem;
            }
            set
            {
                currItem = value;
                // Notifies with a looked-up name string, the same way as BusAmtColor.
                NotifyPropertyChanged(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(782));
            }
        }

        public RspQryHQSnapshot Quota
        {
            get { return quota; }
            set
            {
                quota = value;
                // Only reached from the constructor, since snapshot updates mutate the existing
                // object instead of calling this setter.
                NotifyPropertyChanged(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(802));
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public KLineMode(KLine kline)
        {
            // The chart view is kept for drawing and clearing bars and lines; every chart call in
            // the class goes through this reference.
            kLine = kline;
            BusAmtColor = Brushes.White;
            CurrItem = new TimeTradeInfo();

            BuyFive = new ObservableCollection<FiveQuota>();
            Salefive = new ObservableCollection<FiveQuota>();
            HqInfoList = new ObservableCollection<TimeTradeInfo>();

            // Exactly five placeholder rows per side are created here; SubscribeQuota resets their
            // fields but never adds or removes rows.
            for (int i = 0; i < 5; i++)
            {
                BuyFive.Add(new FiveQuota());
                Salefive.Add(new FiveQuota());
            }
            kLineList = new List<KLineInfo>();
            currentData = new CurrenData();
            latestKLines = new List<KLineInfo>();
            Quota = new RspQryHQSnapshot();
            pendingOrders = new Dictionary<string, RspQryOrder>();
            // This subscriber object is what ReqSubHq and ReqCancelSubHq are given, so the same
            // instance must be used for both to pair up.
            quoteSubscriber = new QuoteSubscriber() { Subscriber = "KLineMode" };
            // The isFirst flag is discarded; each push goes to the MsgHandle overload that matches
            // the static type of hq.
            quoteSubscriber.QuotePushReceived += (hq, isFirst) => MsgHandle(hq);
            // K-line results are wrapped in MsgInfo so they pass through the same filtering
            // overload as other K-line messages.
            ReqQueryKLineData.GetInstance().KLinesFieldNotic += rsp => MsgHandle(new MsgInfo<RspKLinesField>(rsp));
        }

        /// <summary>
        /// Each read of the property builds a new RelayCommand; all of them route to ToggleClick
        /// with the bound string parameter.
        /// </summary>
        public ICommand IToggClick
        {
            get { return new RelayCommand<string>(ToggleClick); }
        }

        public ICommand BsAmtScCommand
        {
            get { return new RelayCommand<object>(ScrollToLast); }
        }

        /// <summary>
        /// Selects the last trade row in the grid passed as parameter and scrolls to it. Nothing
        /// happens when there is no current selection, and any exception is swallowed.
        /// </summary>
        private void ScrollToLast(object param)
        {
            if (param == null)
            {
                return;
            }
            try
            {
                var dgResult = param as HSUCF.WPF.Controls.HsDataGrid;
                if (dgResult.SelectedItem == null)
                {
                    return;
                }
                // Index of the last row, or 0 when the list is empty: with 3 rows the index is 2,
                // with 0 rows it is 0.
                dgResult.SelectedIndex = HqInfoList.Count - 1 >= 0 ? HqInfoList.Count - 1 : 0;
                // Layout is refreshed before ScrollIntoView so the grid has measured its rows for
                // the newly selected item.
                dgResult.UpdateLayout();
                dgResult.ScrollIntoView(dgResult.SelectedItem);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 消息处理-单只股票快照
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(RspQryHQSnapshot value, string srcHandleID = null)
        {
            // Entry point for snapshots, from quote pushes and from SubscribeQuota replaying the
            // cached quote. The panel is updated first, then a trade row is added if the snapshot
            // carries a traded amount.
            if (value == null)
            {
                return;
            }
            // Only the code is compared here; the exchange type is not checked for snapshots.
            if (value.Code != currentData.Code)
            {
                return;
            }
            // quotaHandler stays null until SubscribeQuota has chosen the stock or futures
            // handler, so snapshots that arrive earlier are ignored.
            if (quotaHandler == null)
            {
                return;
            }
            // The previous close is stored on KColorConvert before the panel is updated,
            // presumably so price colouring compares against the current instrument.
            KColorConvert.PreClosePx = value.PreClosePx;
            // Runs StockQuotaHandle or FuturesQuotaHandle, depending on the instrument type found
            // at subscription time.
            quotaHandler(value);

            // A snapshot with zero traded amount still refreshes the panel but adds no trade row.
            if (value.LastAmount == 0)
            {
                return;
            }
            // The trade row is filled in and appended to HqInfoList.
            TimeTradeInfo ttInfo = new TimeTradeInfo();
            ttInfo.DataTimestamp = value.DataTimestamp;
            ttInfo.LastPx = value.LastPx;
            ttInfo.LastAmount = value.LastAmount;
            // The row's HoldDiff is taken from the snapshot's WHouseBad field.
            ttInfo.HoldDiff = value.WHouseBad;
            ttInfo.SalePx = value.SalePx;
            ttInfo.BuyPx = value.BuyPx;
            // Rows are only appended here; the list is emptied only by QueryKLines.
            HqInfoList.Add(ttInfo);
        }

        /// <summary>
        /// 股行情处理
        /// </summary>
        /// <param name="value"></param>
        private void StockQuotaHandle(RspQryHQSnapshot value)
        {
            // Stock path: copies and rescales the snapshot into Quota, then updates up to five bid
            // and ask levels, each showing a signed change in queued amount since the previous
            // snapshot.
            CopyQuota(Quota, value);
            // Inbound amount is divided by 100 and rounded: 12345 becomes 123.
            Quota.BusinessAmountIn = (ulong)Math.Round(Quota.BusinessAmountIn / 100.0);
            Quota.BusinessAmountOut = (ulong)Math.Round(Quota.BusinessAmountOut / 100.0);
            // PxChange is rescaled from the incoming value: 1530 becomes 1.53.
            Quota.PxChange = Math.Round(value.PxChange / 1000.0, 2);
            // The amount is cast to int before dividing, so this is integer division that
            // truncates: 12399 becomes 123.
            Quota.BusinessAmount = (int)Quota.BusinessAmount / 100;
            // At most five levels are read. If the snapshot has fewer, the higher entries keep
            // their old values.
            for (int i = 0; i < value.BidGrd.Count && i < 5; i++)
            {
                // A level that was empty or whose price moved starts fresh: the change text is
                // cleared and the new price recorded, because a delta against a different price
                // level would mean nothing.
                if (BuyFive[i].TotalEntrustAmount == 0 || BuyFive[i].EntrustPx != value.BidGrd[i].EntrustPx)
                {
                    BuyFive[i].EntrustCount = "";
                    BuyFive[i].EntrustPx = value.BidGrd[i].EntrustPx;
                }
                else
                {
                    // Same price as last time, so the signed difference is shown. Previous 300 and
                    // new 350 gives "+50"; new 280 gives "-20"; an equal amount gives an empty
                    // string.
                    long change = (long)value.BidGrd[i].TotalEntrustAmount - BuyFive[i].TotalEntrustAmount;
                    if (change > 0)
                    {
                        BuyFive[i].EntrustCount = "+" + change.ToString();
                    }
                    else if (change < 0)
                    {
                        BuyFive[i].EntrustCount = change.ToString();
                    }
                    else
                    {
                        BuyFive[i].EntrustCount = "";
                    }
                }
                // Stored after the comparison so the next snapshot's delta is measured against
                // this one.
                BuyFive[i].TotalEntrustAmount = (long)value.BidGrd[i].TotalEntrustAmount;
            }
            // Ask side, same rules as the bid loop above.
            for (int i = 0; i < value.OfferGrp.Count && i < 5; i++)
            {
                if (Salefive[i].TotalEntrustAmount == 0 || Salefive[i].EntrustPx != value.OfferGrp[i].EntrustPx)
                {
                    Salefive[i].EntrustCount = "";
                    Salefive[i].EntrustPx = value.OfferGrp[i].EntrustPx;
                }
                else
                {
                    long change = (long)value.OfferGrp[i].TotalEntrustAmount - Salefive[i].TotalEntrustAmount;
                    if (change > 0)
                    {
                        Salefive[i].EntrustCount = "+" + change.ToString();
                    }
                    else if (change < 0)
                    {
                        Salefive[i].EntrustCount = change.ToString();
                    }
                    else
                    {
                        Salefive[i].EntrustCount = "";
                    }
                }
                Salefive[i].TotalEntrustAmount = (long)value.OfferGrp[i].TotalEntrustAmount;
            }

        }

        /// <summary>
        /// 期货行情处理
        /// </summary>
        /// <param name="value"></param>
        private void FuturesQuotaHandle(RspQryHQSnapshot value)
        {
            // Futures and options path: only level 1 is maintained, and queued amounts come from
            // BuyAmount and SaleAmount rather than from the level lists.
            CopyQuota(Quota, value);
            // The level-1 price is updated only when the snapshot carries at least one bid level.
            if (value.BidGrd.Count > 0)  //买1
            {
                BuyFive[0].EntrustPx = value.BidGrd[0].EntrustPx;
            }
            // Unlike the stock path, a price change does not reset the delta; a zero amount clears
            // the text.
            if (value.BuyAmount == 0)
            {
                BuyFive[0].EntrustCount = "";
            }
            else
            {
                // Computed as a double: previous 10 and BuyAmount 7 gives "-3"; previous 0 and 5
                // gives "+5".
                double change = value.BuyAmount - BuyFive[0].TotalEntrustAmount;
                if (change > 0)
                {
                    BuyFive[0].EntrustCount = "+" + change.ToString();
                }
                else if (change < 0)
                {
                    BuyFive[0].EntrustCount = change.ToString();
                }
                else
                {
                    BuyFive[0].EntrustCount = "";
                }
            }
            // Recorded after the comparison so the next snapshot's delta is taken against it.
            BuyFive[0].TotalEntrustAmount = (long)value.BuyAmount;
            // The ask side mirrors the bid side using OfferGrp[0] and SaleAmount.
            if (value.OfferGrp.Count > 0)   //卖1
            {
                Salefive[0].EntrustPx = value.OfferGrp[0].EntrustPx;
            }
            if (value.SaleAmount == 0)
            {
                Salefive[0].EntrustCount = "";
            }
            else
            {
                double change = value.SaleAmount - Salefive[0].TotalEntrustAmount;
                if (change > 0)
                {
                    Salefive[0].EntrustCount = "+" + change.ToString();
                }
                else if (change < 0)
                {
                    Salefive[0].EntrustCount = change.ToString();
                }
                else
                {
                    Salefive[0].EntrustCount = "";
                }
            }
            Salefive[0].TotalEntrustAmount = (long)value.SaleAmount;

            // Futures keep PxChange as received, while the stock path divides it by 1000.
            Quota.PxChange = value.PxChange;
        }

        /// <summary>
        /// 按键按下
        /// </summary>
        /// <param name="param"></param>
        private void ToggleClick(string param)
        {
            // Maps the toggle button's string parameter to a line type. A string that matches no
            // known value falls back to the daily line.
            KLinesType lineType = KLinesType.日线;
            // Each branch compares the parameter with a string from the run-time lookup; the
            // lookup keys must match what the view binds.
            if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(822))
            {
                lineType = KLinesType.日线;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(834))
            {
                lineType = KLinesType.周K分时图;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(848))
            {
                lineType = KLinesType.月K分时图;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(868))
            {
                lineType = KLinesType.年K分时图;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(886))
            {
                lineType = KLinesType.周线;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(902))
            {
                lineType = KLinesType.月线;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(914))
            {
                lineType = KLinesType.年线;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(928))
            {
                lineType = KLinesType.盘前盘后图;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(944))
            {
                lineType = KLinesType.季K线;
            }
            else if (param == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(958))
            {
                // This choice switches the view mode and redraws the cached kLineList without
                // publishing or issuing a new query.
                currentData.line = Misc.CURRLINE.TLline;
                kLine.SetupLine(kLineList);
                return;
            }
            // The new line type is published before currentData.LineType changes, and the query
            // that follows uses the updated type.
            UcfContext.EventAggregator.Publish<KLinesType>(lineType, false);
            currentData.line = Misc.CURRLINE.KLine;
            currentData.LineType = lineType;
            // The query's results are accepted only if their line type equals
            // currentData.LineType, so replies to earlier toggles are dropped.
            QueryKLines(currentData.ExchangeType, currentData.Code);
        }

        public ICommand IOpened
        {
            get { return new RelayCommand<ModulusFE.StockChartX>(ChartOpened); }
        }

        /// <summary>
        /// The handler bound to the chart's opened event has an empty body.
        /// </summary>
        private void ChartOpened(ModulusFE.StockChartX chartX)
        {
        }

        /// <summary>
        /// Loaded-event command; it runs Init, which performs the first subscription and query.
        /// </summary>
        public ICommand ISCXLoaded
        {
            get { return new RelayCommand(Init); }
        }

        public ICommand SheetCommand
        {
            get { return new RelayCommand<object>(ShowSheet); }
        }

        private void ShowSheet(object param)
        {
            // The quote panel object is passed to the sheet dialog together with the string
            // parameter.
            SheetView sheetView = new SheetView(param as string, Quota);
            // ShowDialog blocks until the dialog closes, so CurrObject runs only afterwards.
            sheetView.ShowDialog();
            sheetView.CurrObject(sheetView);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Marks the model as initialised; from now on QueryKLines will send requests.
            if (!currentData.isInited)
            {
                currentData.isInited = true;
            }
            // The first load subscribes and queries. Later loads skip both once isSubQuota has
            // been set by SubscribeQuota.
            if (!currentData.isSubQuota)
            {
                SubscribeQuota(currentData.ExchangeType, currentData.Code);
                QueryKLines(currentData.ExchangeType, currentData.Code);
            }
        }

        public ICommand ISCXDragEnd
        {
            get { return new RelayCommand<ExCommandParameter>(DragEnd); }
        }

        public ICommand IClosed
        {
            get { return new RelayCommand(Closed); }
        }

        private void Closed()
        {
            // Removes this model from the event aggregator and cancels the quote subscription for
            // the current instrument.
            UcfContext.EventAggregator.Unsubscribe(this);
            ClientService.GetInstance().ReqCancelSubHq(quoteSubscriber, currentData.Code, currentData.ExchangeType);
        }

        public ICommand IEscKeyDown
        {
            get { return new RelayCommand(EscKeyDown); }
        }

        private void EscKeyDown()
        {
            // Pressing Esc does not close anything here; it publishes a close request with isclose
            // set for another listener.
            ClosKLines ClosKLines = new ClosKLines();
            ClosKLines.isclose = true;
            UcfContext.EventAggregator.Publish<ClosKLines>(ClosKLines, true);
        }

        /// <summary>
        /// 交易流水
        /// </summary>
        public ObservableCollection<TimeTradeInfo> HqInfoList
        {
            // Plain property with no change notification; it is assigned only in the constructor.
            get { return hqInfoList; }
            set { hqInfoList = value; }
        }

        public ObservableCollection<FiveQuota> BuyFive
        {
            get { return buyFive; }
            set { buyFive = value; }
        }

        public ObservableCollection<FiveQuota> Salefive
        {
            get { return saleFive; }
            set { saleFive = value; }
        }

        #region 辅助函数

        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="ExchangeType"></param>
        /// <param name="code"></param>
        private void SubscribeQuota(string ExchangeType, string code)
        {
            // Switches the quote subscription to a new instrument. It resets the depth panels,
            // cancels the previous subscription, picks the handler by instrument type, reloads
            // pending orders and replays the last cached quote. Empty arguments leave all state
            // untouched.
            if (string.IsNullOrEmpty(ExchangeType) || string.IsNullOrEmpty(code))
            {
                return;
            }
            // Zeroing TotalEntrustAmount makes the first snapshot of the new instrument take the
            // reset branch in StockQuotaHandle, so no delta is computed against the old
            // instrument.
            for (int i = 0; i < 5; i++)
            {
                BuyFive[i].EntrustCount = "";
                BuyFive[i].TotalEntrustAmount = 0;
                BuyFive[i].EntrustPx = 0;
                Salefive[i].EntrustCount = "";
                Salefive[i].EntrustPx = 0;
                Salefive[i].TotalEntrustAmount = 0;
            }
            // The cancel targets OldCode/OldExchangType, the last instrument subscribed through
            // this method, before the new subscription is made.
            ClientService.GetInstance().ReqCancelSubHq(quoteSubscriber, currentData.OldCode, currentData.OldExchangType);
            ClientService.GetInstance().ReqSubHq(quoteSubscriber, code, ExchangeType);
            // Futures and options use the level-1 handler and securities the five-level handler;
            // any other type leaves quotaHandler as it was.
            BusiType ecode = PublicDataService.GetInstance().GetCodeType(code, ExchangeType);
            if (ecode == BusiType.BusiFutu || ecode == BusiType.BusiSopt)
            {
                currentData.isSecu = false;
                quotaHandler = FuturesQuotaHandle;
            }
            else if (ecode == BusiType.BusiSecu)
            {
                currentData.isSecu = true;
                quotaHandler = StockQuotaHandle;
            }
            // Uses currentData rather than the parameters; every caller passes currentData's own
            // code and exchange, so they agree.
            kLine.jumpToMvvmDetail(currentData.Code, currentData.ExchangeType);
            // Set before the cached quote is replayed so Init and QueryKLines do not subscribe a
            // second time.
            currentData.isSubQuota = true;
            // Must run before OldCode is overwritten, because LoadPendingOrders removes the hold
            // lines keyed by the previous code.
            LoadPendingOrders();
            currentData.OldCode = code;
            currentData.OldExchangType = ExchangeType;
            // This local shadows the Quota property. When a cached quote exists, its name is
            // copied and it is fed through MsgHandle so the panel fills before the first push.
            var Quota = PublicDataService.GetInstance().GetLastHQ(currentData.Code, currentData.ExchangeType);
            if (Quota != null)
            {
                this.Quota.CodeName = Quota.CodeName;
                this.MsgHandle(Quota);
            }
        }

        /// <summary>
        /// Rebuilds pendingOrders for the current code: it removes the chart lines of the old
        /// entries and the previous code's hold lines, then keeps the orders whose status is '2' or
        /// '7'. With no orders returned it exits before touching anything.
        /// </summary>
        private void LoadPendingOrders()
        {
            if (currentData.Code != null && currentData.Code != "")
            {
                List<RspQryOrder> lsOrder = KCoreModel.GetCurOrder();
                if (lsOrder == null || lsOrder.Count == 0)
                {
                    return;
                }
                // The count is captured before the loop; ElementAt walks the dictionary by
                // position to remove each order's chart line by its entrust-number key.
                int count = pendingOrders.Count;
                for (int i = 0; i < count; i++)
                {
                    RemoveOrderLine(pendingOrders.ElementAt(i).Value.EntrustNo.ToString());
                }
                pendingOrders.Clear();
                RemoveHoldLines(currentData.OldCode);
                for (int i = 0; i < lsOrder.Count; i++)
                {
                    if (lsOrder[i].EntrustCode == currentData.Code)
                    {
                        // Only these two status characters are treated as pending, matching the
                        // check in MsgHandle(RspQryOrder).
                        if (lsOrder[i].EntrustStatus == '2' || lsOrder[i].EntrustStatus == '7')
                        {
                            // The key is the entrust number as text, the same key used for that
                            // order's chart line.
                            pendingOrders[lsOrder[i].EntrustNo.ToString()] = lsOrder[i];
                        }
                    }
                }
            }
            // Reached even when the code is empty or no orders exist. While false,
            // MsgHandle(RspQryOrder) ignores order updates.
            currentData.isPaintPendingLine = false;
        }

        /// <summary>
        /// 查询K线数据
        /// </summary>
        /// <param name="ExchangeType"></param>
        /// <param name="Code"></param>
        internal void QueryKLines(string ExchangeType, string Code)
        {
            // Trade rows are cleared and the instrument is recorded before the init check, so a
            // later Init queries the instrument selected here.
            HqInfoList.Clear();
            currentData.Code = Code;
            currentData.ExchangeType = ExchangeType;
            if (!currentData.isInited)
            {
                return;
            }
            if (!currentData.isSubQuota)
            {
                SubscribeQuota(currentData.ExchangeType, currentData.Code);
            }
            ReqKLinesField reqField = new ReqKLinesField();
            // The start date comes from the line type and is turned into an eight-digit yyyyMMdd
            // number.
            reqField.BeginDate = uint.Parse(StockStyle.GetBeginDateTime(currentData.LineType).ToString("yyyyMMdd"));
            // A nonzero trade date from PBoxContext takes priority over today's date from the
            // system clock.
            if (PBoxContext.TradeDate != 0)
            {
                reqField.EndDate = (uint)PBoxContext.TradeDate;
            }
            else
            {
                reqField.EndDate = uint.Parse(DateTime.Now.ToString("yyyyMMdd"));
            }
            reqField.Code = currentData.Code;
            reqField.ExchangeType = currentData.ExchangeType;
            reqField.KLineType = currentData.LineType;
            // Requests for one exchange type, picked by a looked-up string, are marked to force a
            // refresh.
            if (reqField.ExchangeType == g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(992))
            {
                reqField.IsForceRefresh = true;
            }
            // The chart is emptied before the request, so it stays blank until a matching result
            // arrives in MsgHandle(MsgInfo<RspKLinesField>).
            kLine.ClearKData();
            // No request is sent while IsBackPrope is true, although the chart has already been
            // cleared.
            if (!PublicDataService.GetInstance().IsBackPrope)
            {
                ReqQueryKLineData.GetInstance().QueryKLineData(reqField);
            }
        }
        #endregion

        #region 当前委托

        /// <summary>
        /// Removes a chart object by key on the UI dispatcher so callers on other threads can use
        /// it; any exception is swallowed.
        /// </summary>
        private void RemoveOrderLine(string key)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    kLine.ChartX.RemoveObject(key);
                }));
            }
            catch
            {

            }
        }

        internal void DrawOrderLine(RspQryOrder order)
        {
        }

        internal void DrawHoldLine(RspQryHold hold)
        {
        }

        /// <summary>
        /// Hold lines are keyed by code plus side. The line is removed when fewer than one unit is
        /// available; otherwise the line found by code alone gets new text and is moved to the
        /// average price.
        /// </summary>
        internal void UpdateHoldLine(RspQryHold hold)
        {
            var key = hold.EntrustCode + hold.EntrustBs.ToString();
            if (hold.EnableAmount < 1)
            {
                try
                {
                    kLine.ChartX.Dispatcher.Invoke(new Action(delegate
                    {
                        kLine.ChartX.RemoveObject(key);
                    }));
                }
                catch
                {

                }
            }
            HorizontalLine line = (HorizontalLine)kLine.ChartX.GetLineStudy(hold.EntrustCode);
            if (line != null && hold.EnableAmount > 0)
            {
                // Label is code, a looked-up separator and the available amount; the line's Y
                // value becomes the average price.
                line.Text = hold.EntrustCode + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1032) + hold.EnableAmount;
                line.SetXYValues(0, 0, 0, hold.AveragePrice);
            }
        }

        /// <summary>
        /// Removes the two hold lines for a code, keyed by the code plus one of two suffixes. The
        /// null-conditional calls tolerate a chart that does not exist yet, and exceptions are
        /// swallowed.
        /// </summary>
        private void RemoveHoldLines(string key1)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(delegate
                {
                    kLine.ChartX?.RemoveObject(key1 + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(2602));
                    kLine.ChartX?.RemoveObject(key1 + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(2608));
                }));
            }
            catch
            {

            }
        }

        #endregion

        #region 消息回调

        /// <summary>
        /// K-line query results are drawn only if code, exchange and line type all still match
        /// currentData, so replies to an earlier instrument or toggle are dropped. An empty list
        /// leaves the chart as it is.
        /// </summary>
        public void MsgHandle(MsgInfo<RspKLinesField> value, string srcHandleID = null)
        {
            if (value == null || value.DataObj == null)
            {
                return;
            }
            var dataObj = value.DataObj;
            if (dataObj.Req.Code != currentData.Code)
            {
                return;
            }
            if (dataObj.Req.ExchangeType != currentData.ExchangeType)
            {
                return;
            }
            if (dataObj.Req.KLineType != currentData.LineType)
            {
                return;
            }
            if (dataObj.BaseDataList.Count == 0)
            {
                return;
            }
            // The full series is cached so the view-mode toggle in ToggleClick can redraw it
            // without querying again.
            kLineList = dataObj.BaseDataList;
            kLine.SetupLine(dataObj.BaseDataList);
        }

        /// <summary>
        /// A single latest bar, after the same three checks, goes to SetupLine as a one-element
        /// list; the list object is reused between calls.
        /// </summary>
        public void MsgHandle(KLineInfo value, string srcHandleID = null)
        {

            if (value == null)
            {
                return;
            }
            if (currentData.Code != value.Code)
            {
                return;
            }
            if (value.ExchangeType != currentData.ExchangeType)
            {
                return;
            }
            if (currentData.LineType != value.KLineType)
            {
                return;
            }
            latestKLines.Clear();
            latestKLines.Add(value);
            kLine.SetupLine(latestKLines);
        }

        /// <summary>
        /// Switching instrument is ignored until Init has run. Afterwards the current subscription
        /// is cancelled, the new instrument stored, then subscription and K-line query run in that
        /// order.
        /// </summary>
        public void MsgHandle(SelectCode value, string srcHandleID = null)
        {
            if (value == null)
            {
                return;
            }
            if (!currentData.isInited)
            {
                return;
            }
            ClientService.GetInstance().ReqCancelSubHq(quoteSubscriber, currentData.Code, currentData.ExchangeType);
            currentData.ExchangeType = value.ExChangeType;
            currentData.Code = value.Code;
            SubscribeQuota(currentData.ExchangeType, currentData.Code);
            QueryKLines(currentData.ExchangeType, currentData.Code);
        }

        /// <summary>
        /// Copies every property of the second snapshot onto the first by name through reflection,
        /// then rescales raw numbers for display. The scaling acts on the copied values, so each
        /// call must begin with a fresh copy or values would be divided twice.
        /// </summary>
        private void CopyQuota(RspQryHQSnapshot fest, RspQryHQSnapshot secend)
        {
            var properties = fest.GetType().GetProperties();
            foreach (var prop in properties)
            {
                System.Reflection.PropertyInfo property = secend.GetType().GetProperty(prop.Name);
                if (property != null)
                {
                    prop.SetValue(fest, property.GetValue(secend, null), null);
                }
            }
            // A missing name is filled from the last cached quote for the same code and exchange,
            // or left null if there is none.
            if (fest.CodeName == null)
            {
                var str = PublicDataService.GetInstance().GetLastHQ(fest.Code, fest.ExchangeType);
                fest.CodeName = str?.CodeName;
            }
            // Divided by 100 and rounded to two places: 1234 becomes 12.34.
            fest.EntrustRate = Math.Round(fest.EntrustRate / 100.0, 2);

            fest.EntrustDiff = (long)Math.Round(fest.EntrustDiff / 100.0);
            fest.PxChangeRate = fest.PxChangeRate;
            fest.VolRatio = fest.VolRatio / 1000;
            fest.TurnoverRatio = fest.TurnoverRatio / 100;
            fest.Bps = Math.Round(fest.Bps / 1000.0, 2);
            fest.Eps = Math.Round(fest.Eps / 1000.0, 3);
            // Share counts are divided by 100000000, so the panel shows them in units of one
            // hundred million.
            fest.TotalShares = fest.TotalShares / 100000000;
            fest.CirculationAmount = fest.CirculationAmount / 100000000;
            fest.Settlement = fest.Settlement / 1000;
            // Divided by 10000 and rounded to a whole number: 123456 becomes 12.
            fest.BusinessBalance = Math.Round(fest.BusinessBalance / 10000.0, 0);
            fest.Amplitude = Math.Round(fest.Amplitude / 100.0, 2);
        }

        /// <summary>
        /// Order updates are applied only while isPaintPendingLine is set and only for the current
        /// code and exchange. Pending statuses for unknown orders are drawn; closed statuses for
        /// tracked orders remove their line.
        /// </summary>
        public void MsgHandle(RspQryOrder value, string srcHandleID = null)
        {
            if (currentData.Code == "")
            {
                return;
            }
            if (!currentData.isPaintPendingLine)
            {
                return;
            }
            if (value.EntrustCode != currentData.Code)
            {
                return;
            }
            if (value.ExchangeType != currentData.ExchangeType)
            {
                return;
            }

            // An order with status '2' or '7' that is not yet in pendingOrders is logged and
            // handed to DrawOrderLine; the dictionary itself is not changed here.
            if (value.EntrustStatus == '2' || value.EntrustStatus == '7')
            {
                if (!pendingOrders.ContainsKey(value.EntrustNo.ToString()))
                {
                    NLogger.LogBusiInfo(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1038) + value.EntrustNo, "");
                    DrawOrderLine(value);
                }
            }
            else if (KCoreModel.IsClose(value.EntrustStatus))
            {
                // Chart lines and pendingOrders share this entrust-number key.
                string key = value.EntrustNo.ToString();
                if (pendingOrders.ContainsKey(key))
                {
                    // For statuses '6' and '5', when the reference needs fetching, the line's
                    // current Y2 value is passed to CancelOrder along with the stored order.
                    if (value.EntrustStatus == '6' || value.EntrustStatus == '5')
                    {
                        if (KCoreModel.IsNeedFetchOrder(value.EntrustReference))
                        {
                            NLogger.LogBusiInfo(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1080) + value.EntrustNo, "");
                            LineStudy line = kLine.ChartX.GetLineStudy(key);
                            if (line != null)
                            {
                                KCoreModel.CancelOrder(pendingOrders[key], line.Y2Value);
                            }
                        }
                        else
                        {
                            NLogger.LogBusiInfo(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1126) + value.EntrustNo, "");
                        }
                    }
                    // Every closed status of a tracked order removes its chart line.
                    RemoveOrderLine(key);
                }
            }
        }

        /// <summary>
        /// 持仓变化
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(RspQryHold value, string srcHandleID = null)
        {
 
        }

        /// <summary>
        /// 下单返回处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(RspEntrust value, string srcHandleID = null)
        {
            // Handles the reply to an order entry. It looks up the command by reference, stores
            // the entrust number on it, then logs a message chosen by success or failure and by
            // command type.
            if (value == null || value.EntrustReference == null)
            {
                return;
            }
            KTradeCmd cmd = KTradeService.GetInstance().GetOneKTradeCmd(value.EntrustReference);
            // The entrust number is stored on the command before the fetch check below, so it is
            // recorded even when nothing is logged.
            cmd.EntrustNo = value.EntrustNo;
            string info = g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1168);

            if (!KCoreModel.IsNeedFetchOrder(value.EntrustReference))
            {
                return;
            }
            // An entrust number of 0 takes the failure branch, which logs the reply's ErrorInfo; a
            // nonzero number takes the success branch.
            if (value.EntrustNo == 0)
            {
                // The command-specific message is used only when the command's Refex equals the
                // reply's reference; otherwise a generic message with the code or entrust number
                // is logged.
                if (cmd.Refex == value.EntrustReference)
                {
                    if (cmd.Type == '1')
                    {
                        NLogger.LogBusiBasic(info + cmd.KCmd + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1188) + value.ErrorInfo, "");
                    }
                    else if (cmd.Type == '0')
                    {
                        NLogger.LogBusiBasic(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1214) + cmd.KCmd + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1188) + value.ErrorInfo, "");
                    }
                }
                else
                {
                    NLogger.LogBusiBasic(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1228) + value.EntrustCode + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1252) + value.ErrorInfo, "");
                }
            }
            else
            {
                if (cmd.Refex == value.EntrustReference)
                {
                    if (cmd.Type == '1')
                    {
                        NLogger.LogBusiBasic(info + cmd.KCmd + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1268), "");
                    }
                    else if (cmd.Type == '0')
                    {
                        NLogger.LogBusiBasic(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1214) + cmd.KCmd + g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1268), "");
                    }
                }
                else
                {
                    NLogger.LogBusiBasic(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1280) + value.EntrustNo, "");
                }
            }
        }

        /// <summary>
        /// 获取K线数据精度
        /// </summary>
        /// <returns></returns>
        internal int GetPricePrecision()
        {
            //默认股票买入保留小数位数
            int signBuyIn = 2;
            // Returns 2 decimal places when no instrument is selected.
            if (string.IsNullOrWhiteSpace(currentData.Code) || string.IsNullOrWhiteSpace(currentData.ExchangeType))
            {
                return signBuyIn;
            }
            double StepPrice = 0.01;//最小报价单位

            // One exchange type keeps the default 0.01 step; the others ask PublicDataService for
            // the instrument's step.
            if (currentData.ExchangeType != g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(992))
            {
                StepPrice = PublicDataService.GetInstance().GetStepPrice(currentData.Code, currentData.ExchangeType);
            }
            // Counts the digits after the point in the step's string form: 0.01 gives 2, 0.005
            // gives 3, and 1 gives 0 because no point is found. A step of 0 keeps the default of
            // 2.
            if (StepPrice != 0)
            {
                string Steps = StepPrice.ToString();
                int indexPoint = Steps.IndexOf('.') + 1;
                if (indexPoint > 0 && indexPoint < Steps.Length)
                {
                    signBuyIn = Steps.Substring(indexPoint).Length;
                }
                else
                {
                    signBuyIn = 0;
                }
            }
            return signBuyIn;
        }
       
        /// <summary>
        /// An update for the current code triggers a fresh K-line query for it.
        /// </summary>
        public void MsgHandle(CustomArbUpdate value, string srcHandleID = null)
        {
            if (currentData.Code == value.CusArbData.Code)
            {
                QueryKLines(currentData.ExchangeType, currentData.Code);
            }
        }
        #endregion

        /// <summary>
        /// Called when a line is dropped after dragging. A command of type '0' under the line's key
        /// gets the new price and is withdrawn if it is running. A pending order under that key is
        /// cancelled once the user confirms; otherwise the line goes back to the order's price.
        /// </summary>
        private void DragEnd(ExCommandParameter param)
        {
            var args = param.EventArgs as ModulusFE.StockChartX.DragDropLineStudyEventArgs;
            string key = args.LineStudy.Key;

            // The dragged line's key is also the lookup key for its trade command.
            KTradeCmd cmd = KTradeService.GetInstance().GetOneKTradeCmd(key);
            if (cmd.Type == '0')
            {
                cmd.ExePrice = args.LineStudy.Y2Value;
                NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1306)), key), "");
                if (cmd.IsRuned)
                {
                    KTradeService.GetInstance().withdraw(cmd);
                }
            }
            if (args == null || args.LineStudy == null)
            {
                return;
            }
            if (pendingOrders.TryGetValue(args.LineStudy.Key, out RspQryOrder order))
            {
                if (HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1376)), ResourceUtility.LoadString(g7h3D7sK6v8XCfAUiP.gOGu7ERv1gE7d3VE1c.LksoVGsCLj(1426)), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
                {
                    // The key is checked again after the modal dialog returns, because
                    // pendingOrders may have changed while the dialog was open.
                    if (pendingOrders.TryGetValue(args.LineStudy.Key, out order))
                    {
                        KCoreModel.CancelOrderSA(order);
                        Application.Current.Dispatcher.Invoke(new Action(delegate
                        {
                            // After cancelling, the line is made unselectable so it cannot be
                            // dragged again, and focus returns to the chart.
                            args.LineStudy.Selectable = false;
                            kLine.ChartX.Focus();
                        }));
                    }
                }
                else
                {
                    // On "No" the line is moved back to the order's entrust price on the UI
                    // dispatcher, undoing the drag.
                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        pendingOrders.TryGetValue(args.LineStudy.Key, out order);
                        if (order != null && args.LineStudy != null)
                        {
                            args.LineStudy.SetXYValues(0, 0, 0, order.EntrustPrice);
                        }
                    }));
                }
            }
        }
    }
}
