/*
 * A trading K-line chart view that draws price data and horizontal trade lines. Price lists arrive
 * through SetupLine, which picks candlestick bars or a close-price line from the model's current
 * style, rebuilds the chart panels on the UI thread when the style changes, then appends each
 * record and redraws. The event aggregator delivers trade commands, which become named horizontal
 * lines, and contract selections, which start a new query through ShowLine. After each panel
 * rebuild, the first layout pass draws pending orders, holdings and stored trade commands once.
 * The static model and initInstance are shared by all instances and replaced by each constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;
using ModulusFE;
using ModulusFE.LineStudies;
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Common;
using Prironor.DataModel.KLines;
using Prironor.DataModel.BusinessFrame;
using Prironor.Business.Core.Services;
using Prironor.DataModel;

namespace Prironor.Plugin.KLines
{
    public partial class KLine : PluginBase, IHandle<KTradeCmd>, IHandle<ReqEntrustField>
    {
        /// <summary>
        /// Replaced by every constructor call, so ShowLine and the static paths always act on the
        /// model of the most recently constructed view.
        /// </summary>
        private static KLineMode model = null;

        /// <summary>
        /// ShowLine uses this to construct a first view when none exists yet.
        /// </summary>
        private static KLine initInstance = null;

        /// <summary>
        /// A ChartPanel displaing a HL Area chart with CHLineSeries and LineSeries.
        /// </summary>
        internal ChartPanel HLAreaChartPanel;

        /// <summary>
        /// A ChartPanel displaing a Volume chart with a CHLineSeries.
        /// </summary>
        internal ChartPanel VoumeLineChartPanel;

        /// <summary>
        /// Series for adding Volume.
        /// </summary>
        internal ModulusFE.Series VolumeSeries;

        /// <summary>
        /// Remembers which panel layout was last built; when the requested style differs,
        /// SetupBarLine or SetupTLLine rebuilds the panels before appending data.
        /// </summary>
        private Misc.CURRLINE oldline; //current line

        /// <summary>
        /// Construction
        /// </summary>
        public KLine() :base()
        {
            //初始化组件
            InitializeComponent();
            // The model gets a reference back to this view and is also the binding source for the
            // XAML.
            model = new KLineMode(this);
            this.DataContext = model;

            initInstance = this;
            // Subscribing routes KTradeCmd and ReqEntrustField messages to the two MsgHandle
            // overloads.
            UcfContext.EventAggregator.Subscribe(this);
            // Crosshair labels show only hours and minutes.
            ChartX.CrossHairsTextTimeFormat = "HH:mm";
            // 图表加载后初始化: subscribe and query the code set by ShowLine
            Loaded += (s, e) => model.ISCXLoaded.Execute(null);
        }

        /// <summary>
        /// Finalize.
        /// </summary>
        ~KLine()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// K线周期选择按钮组事件处理逻辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KRadioButtonClick(object sender, RoutedEventArgs e)
        {
            // Makes the period buttons act as one radio group: the clicked button is checked and
            // every other ToggleButton child of botPanel is unchecked, while children of other
            // types are skipped.
            if (sender == null) return;
            for (int i = 0; i < botPanel.Children.Count; i++)
            {
                ToggleButton tb = botPanel.Children[i] as ToggleButton;
                if (tb != null)
                {
                    if (tb != sender)
                        tb.IsChecked = false;
                    else
                        tb.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// 线程安全清除K线数据
        /// </summary>
        public void ClearKData()
        {
            // Invoke is synchronous, so a caller on a worker thread waits until the chart is
            // empty; Melt and Update then redraw the cleared chart.
            base.Dispatcher.Invoke(new Action(() => {
                this.ChartX.ClearAllSeries();
                this.ChartX.Melt();
                this.ChartX.Update();
            }));
        }

        /// <summary>
        /// 按当前K线类型设置数据
        /// </summary>
        /// <param name="list"></param>
        internal void SetupLine(List<KLineInfo> list)
        {
            // Styles other than KLine and TLline append nothing, and only the axis precision is
            // applied.
            if (model.currentData.line == Misc.CURRLINE.KLine)
            {
                // Turned off for bars because SetTLLine turns it on for the line style.
                ChartX.UseLineSeriesUpDownColors = false;
                SetupBarLine(list);
            }
            else if (model.currentData.line == Misc.CURRLINE.TLline)
            {
                SetupTLLine(list);
            }
            // Precision is read on the calling thread and applied on the UI thread; the null check
            // covers the case where no setup method has built the panel yet.
            int precision = model.GetPricePrecision();
            Application.Current.Dispatcher.Invoke(new Action(() => {
                if (this.HLAreaChartPanel != null)
                {
                    this.HLAreaChartPanel.YAxisScalePrecision = precision;
                }
            }));
        }

        #region 定义2种K线样式
        /// <summary>
        /// K线类型1-K线
        /// </summary>
        private void SetUPBarLine()
        {
            // ClearAll drops all panels and series, and Freeze holds off redrawing until
            // SetupBarLine calls Melt after the last bar.
            ChartX.ClearAll();
            ChartX.Freeze();
            // Symbol also serves as the series name that AppendOHLCValues targets.
            ChartX.Symbol = "HLAreaChartPanel";

            // Create a chart panel for displaying title
            this.HLAreaChartPanel = ChartX.AddChartPanel(ModulusFE.ChartPanel.PositionType.None);
            // Each rebuild creates a new panel with its own handler, which draws the order and
            // hold lines on the first layout pass.
            this.HLAreaChartPanel.LayoutUpdated += new EventHandler(HLAreaChartPanel_LayoutUpdated);
            StockStyle.SetStyle(HLAreaChartPanel);
            StockStyle.SetStyle(ChartX);
            //Add a OHLC series to the panel.
            ChartX.AddOHLCSeries(ChartX.Symbol);

            //Setting some properties
            ChartX.MaxVisibleRecords = 100;
            ChartX.InfoPanelFontSize = 12;
            ChartX.InfoPanelLabelsBackground.Opacity = 20;

            // Clearing isPaintPendingLine lets the next LayoutUpdated redraw pending orders and
            // holdings on the fresh panel.
            oldline = Misc.CURRLINE.KLine;
            model.currentData.isPaintPendingLine = false;
        }

        /// <summary>
        /// 此语句必须写在 ChartX.AddOHLCSeries 此语句后面
        /// </summary>
        /// <param name="list"></param>
        internal void SetupBarLine(List<KLineInfo> list)
        {
            // A null list does nothing, but an empty list still rebuilds the layout if needed and
            // redraws; SetupTLLine returns early on both.
            if (list == null) return;
            if (oldline != Misc.CURRLINE.KLine)
            {
                // Invoke blocks until the panels exist, so the appends below have a series to
                // write to.
                base.Dispatcher.Invoke(new Action(SetUPBarLine));
            }
            for (int i = 0; i < list.Count; i++)
            {
                DateTime dt;
                // Date and time are joined into one yyyyMMddHHmmss string and parsed back; if
                // parsing fails, dt is DateTime.MinValue and the bar is still appended with that
                // time.
                DateTime.TryParseExact(list[i].Date.ToString("yyyyMMdd") + list[i].Time.ToString("HHmmss"), "yyyyMMddHHmmss",
                    System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out dt);
                // One synchronous dispatch per record; because Invoke waits, the lambda reads
                // list[i] before the loop increments i.
                ChartX.Dispatcher.Invoke(new Action(() => {
                    this.ChartX.AppendOHLCValues(ChartX.Symbol, dt, list[i].OpenPx, list[i].HighPx, list[i].LowPx, list[i].ClosePx);
                }));
            }
            // Melt ends the Freeze from SetUPBarLine, and Update(true) redraws with the new bars.
            ChartX.Dispatcher.Invoke(new Action(() => {
                this.ChartX.Melt();
                this.ChartX.Update(true);
            }));
        }

        /// <summary>
        /// K线类型2-分时线
        /// </summary>
        private void SetTLLine()
        {
            // Same reset pattern as SetUPBarLine: clear, freeze, and reuse the Symbol name for the
            // new panel.
            ChartX.ClearAll();
            ChartX.Freeze();
            ChartX.Symbol = "HLAreaChartPanel";

            // Create a chart panel for displaying title
            this.HLAreaChartPanel = ChartX.AddChartPanel();
            this.HLAreaChartPanel.LayoutUpdated += new EventHandler(HLAreaChartPanel_LayoutUpdated);
            StockStyle.SetStyle(ChartX);
            StockStyle.SetStyle(HLAreaChartPanel);
            //Add Area and Line series to the panel.
            ChartX.AddSeries(Misc.WACD, HLAreaChartPanel.Index);
            ChartX.AddSeries(Misc.LAST, HLAreaChartPanel.Index);

            // Gives this panel 99% of the combined height of all panels, for example 0.99 × 500 =
            // 495.
            SetPanelHeight(HLAreaChartPanel, 0.99);

            //Setting some properties
            ChartX.MaxVisibleRecords = 80;
            ChartX.InfoPanelFontSize = 12;
            ChartX.InfoPanelLabelsBackground.Opacity = 20;
            // Line colors change with price direction in this style; SetupLine turns this off
            // again for bars.
            ChartX.UseLineSeriesUpDownColors = true;

            // Recording the style and clearing the paint flag makes the next layout pass redraw
            // order and hold lines.
            oldline = Misc.CURRLINE.TLline;
            model.currentData.isPaintPendingLine = false;
        }

        /// <summary>
        /// 此语句必须写在 ChartX.AddSeries 此语句后面
        /// </summary>
        /// <param name="list"></param>
        internal void SetupTLLine(List<KLineInfo> list)
        {
            // An empty list returns before any layout switch, so the previous chart stays on
            // screen.
            if (list == null || list.Count == 0) return;
            if (oldline != Misc.CURRLINE.TLline)
            {
                base.Dispatcher.Invoke(new Action(SetTLLine));
            }
            for (int i = 0; i < list.Count; i++)
            {
                DateTime dt;
                DateTime.TryParseExact(list[i].Date.ToString("yyyyMMdd") + list[i].Time.ToString("HHmmss"), "yyyyMMddHHmmss",
                    System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.AssumeLocal, out dt);
                ChartX.Dispatcher.Invoke(new Action(() => {
                    // Only the close price of each record goes into the LAST series.
                    ChartX.AppendValue(Misc.LAST, dt, list[i].ClosePx);
                }));
            }
            ChartX.Dispatcher.Invoke(new Action(() => {
                ChartX.Melt();
                ChartX.Update(true);
            }));
        }
        #endregion

        /// <summary>
        /// 设置图表高度
        /// </summary>
        /// <param name="p"></param>
        /// <param name="height"></param>
        internal void SetPanelHeight(ChartPanel p, double height)
        {
            // The sum includes p itself, so the height is a share of the total before resizing.
            ChartX.SetPanelHeight(p.Index, ChartX.PanelsCollection.Sum(p2 => p2.Height) * height);
        }

        /// <summary>
        /// 图表区域双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click switches the crosshair and the follow-mouse info panel on or off
            // together.
            if (ChartX.CrossHairs)
            {
                ChartX.CrossHairs = false;
                ChartX.InfoPanelPosition = InfoPanelPositionEnum.Hidden;
            }
            else
            {
                ChartX.CrossHairs = true;
                ChartX.InfoPanelPosition = InfoPanelPositionEnum.FollowMouse;
            }
        }

        /// <summary>
        /// 页面交易逻辑跳转切换
        /// </summary>
        /// <param name="exchange"></param>
        /// <param name="code"></param>
        internal void jumpToMvvmDetail(string exchange, string code)
        {
            // BusiSecu shows FutuMarket and hides SecuMarket, BusiFopt does the reverse, and any
            // other type leaves both unchanged.
            BusiType type = PublicDataService.GetInstance().GetCodeType(exchange, code);
            if (type == BusiType.BusiSecu)
            {
                SecuMarket.Visibility = Visibility.Hidden;
                FutuMarket.Visibility = Visibility.Visible;
                return;
            }
            if (type == BusiType.BusiFopt)
            {
                SecuMarket.Visibility = Visibility.Visible;
                FutuMarket.Visibility = Visibility.Hidden;
                return;
            }
        }
        
        /// <summary>
        /// 表格五档行情双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NewOrder_Click(object sender, MouseButtonEventArgs e)
        {
            // Copies the current quote into an order request that other subscribers receive as a
            // double-click on the quote grid.
            EntrustHq eHq = new EntrustHq();
            eHq.Type = EntrustHqType.DblClickQuote;
            eHq.ExchangeType = model.Quota.ExchangeType;
            eHq.LastPx = model.Quota.LastPx;
            eHq.Code = model.Quota.Code;
            eHq.SalePx = model.Quota.SalePx;
            eHq.BuyPx = model.Quota.BuyPx;
            eHq.HQ = model.Quota;

            // A click from fuSale1 sets direction '1'; a click from any other sender sets '2'.
            if (fuSale1 == sender)
                eHq.TradeDirection = '1';
            else eHq.TradeDirection = '2';
            UcfContext.EventAggregator.Publish<EntrustHq>(eHq);
        }

        /// <summary>
        /// 下单线条刷新
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(KTradeCmd value, string srcHandleID = null)
        {
            if (value == null) return;
            // BeginInvoke queues the drawing on the UI thread without blocking the publisher,
            // including the loop in HLAreaChartPanel_LayoutUpdated.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
            { this.PatinKTradeCmdLines(value); }));
        }

        /// <summary>
        /// 修改画线
        /// </summary>
        /// <param name="KCmd"></param>
        public void PatinKTradeCmdLines(KTradeCmd KCmd)
        {
            // Commands that arrive before any panel has been built draw nothing.
            if (this.HLAreaChartPanel == null) return;
            if (!KCmd.IsRuned)
            {
                // Red is the default, so '1' and any unknown side draw red and only '2' draws
                // green.
                Brush brush = Brushes.Red;
                if (KCmd.EntrustBs == '1') brush = Brushes.Red;
                else if (KCmd.EntrustBs == '2') brush = Brushes.Green;
                // Type '0' draws one line keyed by KCmd.KCmd. Type '1' draws two lines keyed by
                // KCmd.KCmd plus a suffix plus the side, such as "A-StopLossKLine2" for KCmd "A"
                // and side '2'. Removing the key first keeps only one line per key.
                if (KCmd.Type == '0')
                {
                    string entrustCode = KCmd.KCmd;
                    ChartX.RemoveObject(entrustCode);
                    HorizontalLine entrustLine = (HorizontalLine)ChartX.CreateLineStudy(StudyType.HorizontalLine, entrustCode
                        , brush, this.HLAreaChartPanel.Index);
                    entrustLine.Text = "委托条件:" + KCmd.EntrustCode + "-" + KCmd.EntrustAmount.ToString() +
                                "-" + KCmd.EntrustBs.ToString();
                    // Only the Y value matters for a horizontal line; it sits at the entrust
                    // price.
                    entrustLine.SetXYValues(0, 0, 0, KCmd.ExePrice);
                }
                else if (KCmd.Type == '1')
                {
                    string StopLine = KCmd.KCmd + "-StopLossKLine" + KCmd.EntrustBs.ToString();
                    ChartX.RemoveObject(StopLine);
                    HorizontalLine StopLossLine = (HorizontalLine)ChartX.CreateLineStudy(StudyType.HorizontalLine, StopLine
                        , brush, this.HLAreaChartPanel.Index);
                    StopLossLine.Text = KCmd.KCmd + "-止损:" + KCmd.EntrustCode + "-" + KCmd.EntrustAmount.ToString() +
                                "-" + KCmd.EntrustBs.ToString();
                    StopLossLine.SetXYValues(0, 0, 0, KCmd.StopLossPrice);

                    StopLine = KCmd.KCmd + "-TDProfitKLine" + KCmd.EntrustBs.ToString();
                    ChartX.RemoveObject(StopLine);
                    HorizontalLine TargetProfitLine = (HorizontalLine)ChartX.CreateLineStudy(StudyType.HorizontalLine, StopLine
                        , brush, this.HLAreaChartPanel.Index);
                    TargetProfitLine.Text = KCmd.KCmd + "-止盈:" + KCmd.EntrustCode + "-" + KCmd.EntrustAmount.ToString() +
                                "-" + KCmd.EntrustBs.ToString();
                    TargetProfitLine.SetXYValues(0, 0, 0, KCmd.TargetProfitPrice);
                }
            }
            else
            {
                // When the command has run, its lines are removed using the same key scheme; the
                // three suffixed keys are removed whatever the Type.
                if (KCmd.Type == '0') ChartX.RemoveObject(KCmd.KCmd);
                string StopLine = KCmd.KCmd + "-ProfitKLine" + KCmd.EntrustBs.ToString();
                ChartX.RemoveObject(StopLine);
                StopLine = KCmd.KCmd + "-StopLossKLine" + KCmd.EntrustBs.ToString();
                ChartX.RemoveObject(StopLine);
                StopLine = KCmd.KCmd + "-TDProfitKLine" + KCmd.EntrustBs.ToString();
                ChartX.RemoveObject(StopLine);
            }
        }

        /// <summary>
        /// 线条创建后触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ChartX_LineStudyCreated(object sender, StockChartX.LineStudyCreatedEventArgs e)
        {

        }

        /// <summary>
        /// 公共行情信息点击处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(ReqEntrustField value, string srcHandleID = null)
        {
            if (value == null) return;
            // A selection from the shared quote view switches the chart to that contract.
            ShowLine(value.ExchangeType, value.EntrustCode);
        }

        /// <summary>
        /// 显示指定合约的K线
        /// </summary>
        public static void ShowLine(string exchange, string code)
        {
            // Constructing the view sets initInstance and replaces the static model used below.
            if (KLine.initInstance == null)
            {
                new KLine();
            }
            // This check comes after construction, so a null argument can still create the first
            // view.
            if (exchange == null || code == null) return;
            // Publishes a message that wraps a null payload.
            MsgInfo<RspKLinesField> value = new MsgInfo<RspKLinesField>(null);
            // The flag is cleared before QueryKLines, and the quote code and exchange are stored
            // only after the query starts.
            model.currentData.isSubQuota = false;
            model.QueryKLines(exchange, code);
            model.Quota.Code = code;
            model.Quota.ExchangeType = exchange;
            UcfContext.EventAggregator.Publish(value);
        }

        /// <summary>
        /// 订单交易刷新
        /// </summary>
        void HLAreaChartPanel_LayoutUpdated(object sender, EventArgs e)
        {
            if (this.HLAreaChartPanel == null) return;
            // Runs once per panel build: isPaintPendingLine blocks repeats until a setup method
            // clears it, and nothing is drawn until the model reports isInited.
            if (!model.currentData.isPaintPendingLine && model.currentData.isInited)
            {
                List<RspQryOrder> pending = model.pendingOrders.Values.ToList();
                for (int i = 0; i < pending.Count; i++)
                {
                    model.DrawOrderLine(pending[i]);
                }
                // Holdings for the current code are fetched with the flags '2' and '1', and a line
                // is drawn for each non-null result.
                RspQryHold LH = KCoreModel.GetHoldNum(model.Quota.Code,'2');
                if (LH != null)
                {
                    model.DrawHoldLine(LH);
                }
                RspQryHold SH = KCoreModel.GetHoldNum(model.Quota.Code,'1');
                if (SH != null)
                {
                    model.DrawHoldLine(SH);
                }
                // Redraws the chart so the order and hold lines appear immediately.
                ChartX.Melt();
                ChartX.Update();

                // The flag is set before publishing, so layout passes caused by the new lines do
                // not repeat this work.
                model.currentData.isPaintPendingLine = true;
                List<KTradeCmd> list = KTradeService.GetInstance().GetOneCodeCmd(model.Quota.Code,model.Quota.ExchangeType);
                for (int i = 0; i < list.Count; i++)
                {
                    // Each stored command returns through MsgHandle(KTradeCmd), which queues
                    // PatinKTradeCmdLines to draw its lines.
                    UcfContext.EventAggregator.Publish(list[i]);
                }
            }
        }
    }
}
