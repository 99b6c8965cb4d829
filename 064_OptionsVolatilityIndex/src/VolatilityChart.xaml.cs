/*
 * Code-behind for a WPF plugin view that shows four charts held by its view model (PayOffChart,
 * PayOffChartAll, barModel and downBarModel), an index grid and a K-line control. On first load it
 * selects the first index, points the K-line control at it and starts a one-shot 50 ms timer that
 * asks the view model to rebuild its grids and bar models; later clicks start that timer again for
 * one more refresh. The view model sends new values back through the RefreshData callback, which
 * writes the text readouts unless a mouse-move tracker on the matching chart has locked them.
 * Mouse-move handlers fill the same readouts from the points under the cursor, and mouse-leave
 * handlers unlock them and restore the live values. Event-aggregator messages and local clicks
 * share the counters that decide whether a pop-out chart window is created or only focused.
 */
using HSUCF.WPF.Core;
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using OxyPlot.Series;
using CommonDataInterfaceCenter;
using System.Collections.Generic;
using QUABERIX.Common.Models;
using OptionsCommonLibs.Model;
using ColumnSeries = OxyPlot.Series.ColumnSeries;
using CategoryAxis = OxyPlot.Axes.CategoryAxis;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// VolatilityChart.xaml 的交互逻辑
    /// 波动曲面图（左）
    /// 涨跌幅溢价（右）
    /// </summary>
    public partial class VolatilityChart : PluginBase, IHandle<Dictionary<string, int>>
    {
        /// <summary>
        /// Handle id that the constructor passes to the event aggregator. It is static and
        /// read-only, so every instance of this view subscribes under the same id.
        /// </summary>
        private static readonly string currentHandleId = "VolatilityChart";
        /// <summary>
        /// Created once in the constructor and set as DataContext. Every handler reads chart models
        /// and readout values from this instance, and the view model calls back into RefreshData.
        /// </summary>
        VolatilityChartViewModel volatilityChartViewModel;
        /// <summary>
        /// One-shot refresh timer. flushPayOff stops it on its first tick, so each Start leads to
        /// one refresh about 50 ms later.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Guards VolatilityChart_Loaded so the first-row selection, the K-line code and the Tick
        /// handler are set up once. WPF can raise Loaded again when the element re-enters the
        /// visual tree.
        /// </summary>
        bool isLoadFlag; //是否加载的标志
        /// <summary>
        /// Pop-out counter for RiseAndDownChart. 0 means the next click creates and shows a new
        /// window; any other value makes the click only focus the existing one. MsgHandle can
        /// overwrite it.
        /// </summary>
        private int Right_MouseLeftButtonDownNum = 0;//左健点击判断
        /// <summary>
        /// Pop-out counter for SmileChart. 0 means the next click creates and shows a new window;
        /// any other value makes the click only focus the existing one. MsgHandle can overwrite it.
        /// </summary>
        private int Left_MouseLeftButtonDownNum = 0;//左健点击判断
        /// <summary>
        /// Window created by Right_MouseLeftButtonDown. It stays null until the first click that
        /// finds its counter at 0.
        /// </summary>
        private RiseAndDownChart riseAndDownChart;
        /// <summary>
        /// Window created by Left_MouseLeftButtonDown. It stays null until the first click that
        /// finds its counter at 0.
        /// </summary>
        private SmileChart maxSmileChart;
        public VolatilityChart()
        {
            InitializeComponent();
            // The view model is created before the DataContext and the callback below are wired to
            // it.
            volatilityChartViewModel = new VolatilityChartViewModel();
            this.DataContext = volatilityChartViewModel;
            // Registers for messages sent under currentHandleId. They arrive in MsgHandle, which
            // this class implements through IHandle<Dictionary<string, int>>.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            // Hands the view model its UI-update callback. It is wired before Loaded, so values
            // pushed during the first timer refresh already reach the text blocks.
            volatilityChartViewModel.RefreshData = RefreshData;
            // Setup that needs named elements and the view model, such as the grid selection and
            // the K-line code, waits for Loaded.
            this.Loaded += VolatilityChart_Loaded;
        }

        private void VolatilityChart_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the first Loaded runs the setup below.
            if (!isLoadFlag)
            {
                // Row 0 is selected to match the K-line code taken from codeList[0] on the next
                // lines. codeList must hold at least one entry, or the indexer throws.
                VolatilityIndexDataGrid.SelectedIndex = 0;
                QuoteCode qc = new QuoteCode();
                qc.ProdCode = volatilityChartViewModel.codeList[0];
                // The same fixed market code is used in DataGrid_MouseDoubleClick; both build a
                // QuoteCode the same way and pass it to SetCodeKey.
                qc.MarketCode = "OPTION-I.O.51";
                kLineFromQUABERIX.SetCodeKey(qc);
                // Attaches the Tick handler and starts the first one-shot refresh.
                SetTimer();
                isLoadFlag = true;
            }
        }
        /// <summary>
        /// Each call adds another Tick handler. The isLoadFlag guard in VolatilityChart_Loaded
        /// keeps this to a single call, so one Start gives one flushPayOff.
        /// </summary>
        private void SetTimer()
        {
            dispatcherTimer.Tick += new EventHandler(flushPayOff);
            // TimeSpan(days, hours, minutes, seconds, milliseconds), which gives a 50 ms interval.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            dispatcherTimer.Start();
        }
        /// <summary>
        /// Tick handler. It queues one full rebuild on the application dispatcher and then stops
        /// the timer, so the work happens once for each Start.
        /// </summary>
        private void flushPayOff(object sender, EventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Rebuilds, in this order, the combined-chart data, the single-chart data for the
                // current callPutType and the two bar models for currentIndex. All of them use the
                // selected option and number, so SelectedOptionModel and SelectedOptionNum must be
                // non-null when the queued action runs.
                volatilityChartViewModel.TimeInitDataGridTAll(volatilityChartViewModel.SelectedOptionModel.OptionSimpleName, volatilityChartViewModel.SelectedOptionNum.OptionNumName);
                volatilityChartViewModel.TimeInitDataGridT(volatilityChartViewModel.SelectedOptionModel.OptionSimpleName, volatilityChartViewModel.SelectedOptionNum.OptionNumName);
                volatilityChartViewModel.UpdateTwoBarModels(volatilityChartViewModel.currentIndex);
            }));
            // Stop runs before the queued action executes, because BeginInvoke only queues it; the
            // refresh still happens after the timer has stopped.
            dispatcherTimer.Stop();
        }
        #region  刷新数据
        /// <summary>
        /// False while the mouse is over either premium bar chart. RefreshData then leaves
        /// text51..text81 and Downtext51..Downtext81 showing the tracker values. The rise and fall
        /// charts share this one flag, and their mouse-leave handlers set it back to true.
        /// </summary>
        private bool allowRefreashRiseAndDown = true;
        /// <summary>
        /// False while the mouse is over either smile chart view. RefreshData then skips
        /// text11..text41, text12, text31All and text41All until a mouse-leave handler sets it back
        /// to true.
        /// </summary>
        private bool allowRefreashSmile = true;
        /// <summary>
        /// Callback the view model calls with a TabType value cast to int. It picks which group of
        /// readouts to rewrite and skips that group while its allow flag is false. Unknown type
        /// values change nothing. The writes are queued through BeginInvoke, so they run on the
        /// application dispatcher whatever thread called in.
        /// </summary>
        private void RefreshData(int type)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // One rise/fall refresh updates both bar readout columns together: Rise values go
                // to the textNN blocks and Down values go to the DowntextNN blocks.
                if (type == (int)TabType.RiseAndDownInitRealData && allowRefreashRiseAndDown)
                {
                    // Values use four decimals and FlatValue uses three. For example, 0.123456
                    // shows as 0.1235 here and as 0.123 in text55.
                    text51.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueFirst.ToString("0.0000");
                    text61.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueSecond.ToString("0.0000");
                    text71.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueThird.ToString("0.0000");
                    text81.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueFour.ToString("0.0000");
                    text55.Text = volatilityChartViewModel.StackPanelDataValueModelRise.FlatValue.ToString("0.000");
                    Downtext81.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueFour.ToString("0.0000");
                    Downtext51.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueFirst.ToString("0.0000");
                    Downtext61.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueSecond.ToString("0.0000");
                    Downtext71.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueThird.ToString("0.0000");
                    Downtext55.Text = volatilityChartViewModel.StackPanelDataValueModelDown.FlatValue.ToString("0.000");
                }
                else if (type == (int)TabType.SmileInitRealData && allowRefreashSmile)
                {
                    // Call variant: text21..text41 take the call values of
                    // SmileDataValueModelFlat.
                    text11.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                    text21.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValueCall.ToString("0.0000");
                    text31.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValueBuyOneCall.ToString("0.0000");
                    text41.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValueSaleOneCall.ToString("0.0000");
                }
                else if (type == (int)TabType.SmileInitRealDataPut && allowRefreashSmile)
                {
                    // Put variant: it writes the same four blocks as the call branch, but from the
                    // put values.
                    text11.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                    text21.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValuePut.ToString("0.0000");
                    text31.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValueBuyOnePut.ToString("0.0000");
                    text41.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValueSaleOnePut.ToString("0.0000");
                }
                else if (type == (int)TabType.SmileAllInitRealData && allowRefreashSmile)
                {
                    // The combined view has its own blocks: the flat value and one call and one
                    // put value.
                    text12.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                    text31All.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValueCall.ToString("0.0000");
                    text41All.Text = volatilityChartViewModel.SmileDataValueModelFlat.FlatValuePut.ToString("0.0000");
                }
            }));

        }

        #endregion

        #region  小状态下


        /// <summary>
        /// Holds the last mouse position converted to OxyPlot screen coordinates. Every mouse-move
        /// handler overwrites it before its hit test.
        /// </summary>
        OxyMouseEventArgs oxyMouseEventArgs = new OxyMouseEventArgs();
        /// <summary>
        /// Counter shared by all four mouse-move handlers. Each event increments it and only even
        /// values run the hit test, so about every other move event is processed, counted across
        /// all charts together. Starting at 1 means the first move (count 2) is processed.
        /// </summary>
        int MouseMoveNum = 1;
        /// <summary>
        /// Tracker for PayOffChart. It takes the nearest point of series 0 under the cursor for the
        /// tracker, then the nearest points of series 1 and 2, and writes the X value and the three
        /// Y values into text11..text41.
        /// </summary>
        private void LiveChartPlotView_MouseMove(object sender, MouseEventArgs e)
        {
            // Locks the smile readouts at once, even when the event is skipped below, so a
            // RefreshData that arrives during the hover cannot overwrite the tracked values.
            allowRefreashSmile = false;
            // Series[0] is indexed below, so an empty model ends the handler here.
            if (volatilityChartViewModel.PayOffChart.Series.Count <= 0)
            {
                return;
            }
            MouseMoveNum++;
            if (MouseMoveNum % 2 == 0)
            {
                // The position is taken relative to LiveChartPlotView, which is the coordinate
                // space that PlotArea and GetNearestPoint work in.
                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotView);
                var plotArea = LiveChartPlotView.ActualModel;
                // Outside the plot area (axes and margins) the tracker is not moved, and the
                // readouts keep whatever they last showed.
                if (!plotArea.PlotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }
                // interpolate: false snaps to an existing data point rather than a point on the
                // line between two points. A null result means no point was found, and nothing is
                // shown.
                var result = volatilityChartViewModel.PayOffChart.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);

                if (result != null)
                {
                    // Series 1 and 2 are indexed inside the try. If the model has fewer than three
                    // series, the access throws, the exception is swallowed and the readouts are
                    // left unchanged.
                    try
                    {
                        // Each series finds its own nearest point. The values shown for series 1
                        // and 2 are therefore the points closest to the cursor on their own lines;
                        // they are not looked up by the X value of series 0.
                        var resultBuy1 = volatilityChartViewModel.PayOffChart.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                        if (resultBuy1 == null)
                        {
                            return;
                        }
                        var resultSale1 = volatilityChartViewModel.PayOffChart.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                        if (resultSale1 == null)
                        {
                            return;
                        }
                        // Attaches the view's actual model to the hit before the hit is handed to
                        // ShowTracker and RaiseTrackerChanged.
                        result.PlotModel = plotArea;
                        // The tracker and text updates are queued to the dispatcher, and they
                        // display the hit results captured above.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            LiveChartPlotView.ShowTracker(result);
                            LiveChartPlotView.ActualModel.RaiseTrackerChanged(result);
                            // X uses three decimals and the Y values use four, the same formats
                            // RefreshData uses for these blocks.
                            text11.Text = result.DataPoint.X.ToString("0.000");
                            text21.Text = result.DataPoint.Y.ToString("0.0000");
                            text31.Text = resultBuy1.DataPoint.Y.ToString("0.0000");
                            text41.Text = resultSale1.DataPoint.Y.ToString("0.0000");
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Unlocks the smile readouts and restores their live values. It calls RefreshData with the
        /// call type when callPutType is 1 and with the put type for any other value.
        /// </summary>
        private void LiveChartPlotView_MouseLeave(object sender, MouseEventArgs e)
        {
            // The flag must be true before RefreshData runs, or RefreshData's own check would skip
            // the restore.
            allowRefreashSmile = true;
            LiveChartPlotView.HideTracker();
            if (volatilityChartViewModel.callPutType == 1)
            {
                RefreshData((int)TabType.SmileInitRealData);
            }
            else
            {
                RefreshData((int)TabType.SmileInitRealDataPut);
            }

        }

        /// <summary>
        /// Same tracker logic for PayOffChartAll. The hit comes from series 0, the call value from
        /// series 1 and the put value from series 3; series 2 is not read. The model needs at least
        /// four series, or the try below ends the handler without output.
        /// </summary>
        private void LiveChartPlotViewAll_MouseMove(object sender, MouseEventArgs e)
        {
            // Locks the combined readouts before any early return.
            allowRefreashSmile = false;
            if (volatilityChartViewModel.PayOffChartAll.Series.Count <= 0)
            {
                return;
            }
            MouseMoveNum++;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotViewAll);
                var plotArea = LiveChartPlotViewAll.ActualModel;
                if (!plotArea.PlotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }
                // Series 0 only decides whether and where the tracker appears. The X written to
                // text12 comes from the series 1 point instead.
                var result = volatilityChartViewModel.PayOffChartAll.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);

                if (result != null)
                {
                    try
                    {
                        var resultCall = volatilityChartViewModel.PayOffChartAll.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                        if (resultCall == null)
                        {
                            return;
                        }
                        var resultPut = volatilityChartViewModel.PayOffChartAll.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                        if (resultPut == null)
                        {
                            return;
                        }
                        result.PlotModel = plotArea;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            LiveChartPlotViewAll.ShowTracker(result);
                            LiveChartPlotViewAll.ActualModel.RaiseTrackerChanged(result);
                            text12.Text = resultCall.DataPoint.X.ToString("0.000");
                            text31All.Text = resultCall.DataPoint.Y.ToString("0.0000");
                            text41All.Text = resultPut.DataPoint.Y.ToString("0.0000");
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Restores the combined readouts. As in LiveChartPlotView_MouseLeave, the flag is set
        /// before RefreshData so its check lets the write through.
        /// </summary>
        private void LiveChartPlotViewAll_MouseLeave(object sender, MouseEventArgs e)
        {
            allowRefreashSmile = true;
            LiveChartPlotViewAll.HideTracker();
            RefreshData((int)TabType.SmileAllInitRealData);
        }

        #endregion

        #region 左上角小状态

        /// <summary>
        /// Switches to the combined chart and its readout panel, then queues a rebuild of the
        /// combined data for the current selection. It neither changes callPutType nor starts the
        /// timer.
        /// </summary>
        private void HsRadioButtonAll_Click(object sender, RoutedEventArgs e)
        {
            LiveChartPlotViewGrid.Visibility = Visibility.Collapsed;
            LiveChartPlotViewAllGrid.Visibility = Visibility.Visible;
            DataStackPanel.Visibility = Visibility.Collapsed;
            DataStackPanelAll.Visibility = Visibility.Visible;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                volatilityChartViewModel.TimeInitDataGridTAll(volatilityChartViewModel.SelectedOptionModel.OptionSimpleName, volatilityChartViewModel.SelectedOptionNum.OptionNumName);
            }));
        }

        /// <summary>
        /// Shows the single chart with callPutType 2, which the mouse-leave restore maps to the put
        /// readouts. The type is set inside the queued action, just before TimeInitDataGridT runs.
        /// </summary>
        private void HsRadioButton2_Click(object sender, RoutedEventArgs e)
        {
            LiveChartPlotViewGrid.Visibility = Visibility.Visible;
            LiveChartPlotViewAllGrid.Visibility = Visibility.Collapsed;
            DataStackPanel.Visibility = Visibility.Visible;
            DataStackPanelAll.Visibility = Visibility.Collapsed;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                volatilityChartViewModel.callPutType = 2;
                volatilityChartViewModel.TimeInitDataGridT(volatilityChartViewModel.SelectedOptionModel.OptionSimpleName, volatilityChartViewModel.SelectedOptionNum.OptionNumName);
            }));
            // isFirstClick is shared by both single-chart radio buttons. Only the first click on
            // either one starts the one-shot timer for a full refresh.
            if (isFirstClick)
            {
                dispatcherTimer.Start();
                isFirstClick = false;
            }
        }

        /// <summary>
        /// Shows the single chart with callPutType 1, the call side. The type is set inside the
        /// queued action, just before TimeInitDataGridT runs.
        /// </summary>
        private void HsRadioButton1_Click(object sender, RoutedEventArgs e)
        {
            LiveChartPlotViewGrid.Visibility = Visibility.Visible;
            LiveChartPlotViewAllGrid.Visibility = Visibility.Collapsed;
            DataStackPanel.Visibility = Visibility.Visible;
            DataStackPanelAll.Visibility = Visibility.Collapsed;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                volatilityChartViewModel.callPutType = 1;
                volatilityChartViewModel.TimeInitDataGridT(volatilityChartViewModel.SelectedOptionModel.OptionSimpleName, volatilityChartViewModel.SelectedOptionNum.OptionNumName);
            }));
            // The first click on either radio button clears isFirstClick, so this Start runs at
            // most once for the pair.
            if (isFirstClick)
            {
                dispatcherTimer.Start();
                isFirstClick = false;
            }
        }

        #endregion

        #region 涨跌幅溢价

        /// <summary>
        /// Tracker for barModel. Nearest hits are taken from series 0..2 and, when it exists,
        /// series 3, and the first non-null hit in that order wins. Its column index picks the
        /// category label for text55, and the same index reads the other series' column values, so
        /// all four readouts describe one category.
        /// </summary>
        private void RisePremiumPlotView_MouseMove(object sender, MouseEventArgs e)
        {
            // Locks both the rise and the fall readouts, since they share this flag, before any
            // early return.
            allowRefreashRiseAndDown = false;
            if (volatilityChartViewModel.barModel.Series.Count <= 0)
            {
                return;
            }
            MouseMoveNum++;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(RisePremiumPlotView);
                var plotModel = RisePremiumPlotView.ActualModel;
                // ActualModel can be null, and a null model ends the handler just as a cursor
                // outside the plot area does.
                if (plotModel == null || !plotModel.PlotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }
                // Hits here use interpolate: true. Series 1 and 2 are indexed outside any try, so
                // once barModel has any series it needs at least three; the count check above only
                // rules out zero.
                var resultOne = volatilityChartViewModel.barModel.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: true);
                var resultTwo = volatilityChartViewModel.barModel.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: true);
                var resultThree = volatilityChartViewModel.barModel.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: true);
                // Stays null when the model has three series, so the last branch below is taken
                // only with four.
                OxyPlot.TrackerHitResult resultFour = null;
                if (volatilityChartViewModel.barModel.Series.Count > 3)
                {
                    resultFour = volatilityChartViewModel.barModel.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: true);
                }
                // The series that was hit supplies the tracker and its own Y value, and the other
                // series are read by index.
                if (resultOne != null)
                {
                    try
                    {
                        var s2 = (ColumnSeries)volatilityChartViewModel.barModel.Series[1];
                        var s3 = (ColumnSeries)volatilityChartViewModel.barModel.Series[2];
                        ColumnSeries s4 = null;
                        if (volatilityChartViewModel.barModel.Series.Count > 3)
                        {
                            s4 = (ColumnSeries)volatilityChartViewModel.barModel.Series[3];
                        }
                        var axis = (CategoryAxis)volatilityChartViewModel.barModel.Axes[0];
                        // For a column hit, X is the category index, and the cast truncates it.
                        // For example, X = 2.0 gives index 2, the label Labels[2] and the column
                        // values Items[2].
                        int indexResult1 = (int)resultOne.DataPoint.X;
                        // Each index check guards one list. If any list is too short, the handler
                        // returns before anything is shown, so the readouts never mix values from
                        // different categories.
                        if (indexResult1 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c = axis.Labels[indexResult1];
                        if (indexResult1 >= s2.Items.Count)
                        {
                            return;
                        }
                        var s2Result2 = s2.Items[indexResult1].Value;
                        if (indexResult1 >= s3.Items.Count)
                        {
                            return;
                        }
                        var s3Result3 = s3.Items[indexResult1].Value;
                        // With no fourth series this stays 0, so text81 shows "--".
                        double s4Result4 = 0;
                        if (s4 != null)
                        {
                            if (indexResult1 >= s4.Items.Count)
                            {
                                return;
                            }
                            s4Result4 = s4.Items[indexResult1].Value;
                        }
                        resultOne.PlotModel = plotModel;

                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            RisePremiumPlotView.ShowTracker(resultOne);
                            RisePremiumPlotView.ActualModel.RaiseTrackerChanged(resultOne);
                            text55.Text = c;
                            // A zero value shows "--" instead of 0.0000. For example, at index 2
                            // with series 1 = 0.0123 and series 2 = 0, text61 shows 0.0123 and
                            // text71 shows "--".
                            if (resultOne.DataPoint.Y == 0)
                            {
                                text51.Text = "--";
                            }
                            else
                            {
                                text51.Text = resultOne.DataPoint.Y.ToString("0.0000");
                            }
                            if (s2Result2 == 0)
                            {
                                text61.Text = "--";
                            }
                            else
                            {
                                text61.Text = s2Result2.ToString("0.0000");
                            }
                            if (s3Result3 == 0)
                            {
                                text71.Text = "--";
                            }
                            else
                            {
                                text71.Text = s3Result3.ToString("0.0000");
                            }
                            if (s4Result4 == 0)
                            {
                                text81.Text = "--";
                            }
                            else
                            {
                                text81.Text = s4Result4.ToString("0.0000");
                            }
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (resultTwo != null)
                {
                    // Series 1 was hit. Its own Y value fills text61, and series 0, 2 and 3 are
                    // read at the same index.
                    try
                    {
                        var s1 = (ColumnSeries)volatilityChartViewModel.barModel.Series[0];
                        var s3 = (ColumnSeries)volatilityChartViewModel.barModel.Series[2];
                        ColumnSeries s4 = null;
                        if (volatilityChartViewModel.barModel.Series.Count > 3)
                        {
                            s4 = (ColumnSeries)volatilityChartViewModel.barModel.Series[3];
                        }
                        var axis = (CategoryAxis)volatilityChartViewModel.barModel.Axes[0];
                        // Column index of the series 1 hit, truncated the same way as in the first
                        // branch.
                        int indexResult2 = (int)resultTwo.DataPoint.X;
                        if (indexResult2 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c1 = axis.Labels[indexResult2];
                        if (indexResult2 >= s1.Items.Count)
                        {
                            return;
                        }
                        var s1Result1 = s1.Items[indexResult2].Value;
                        if (indexResult2 >= s3.Items.Count)
                        {
                            return;
                        }
                        var s3Result3 = s3.Items[indexResult2].Value;
                        double s4Result4 = 0;
                        if (s4 != null)
                        {
                            if (indexResult2 >= s4.Items.Count)
                            {
                                return;
                            }
                            s4Result4 = s4.Items[indexResult2].Value;
                        }
                        resultTwo.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            RisePremiumPlotView.ShowTracker(resultTwo);
                            RisePremiumPlotView.ActualModel.RaiseTrackerChanged(resultTwo);
                            text55.Text = c1;
                            if (s1Result1 == 0)
                            {
                                text51.Text = "--";
                            }
                            else
                            {
                                text51.Text = s1Result1.ToString("0.0000");
                            }

                            if (resultTwo.DataPoint.Y == 0)
                            {
                                text61.Text = "--";
                            }
                            else
                            {
                                text61.Text = resultTwo.DataPoint.Y.ToString("0.0000");
                            }
                            if (s3Result3 == 0)
                            {
                                text71.Text = "--";
                            }
                            else
                            {
                                text71.Text = s3Result3.ToString("0.0000");
                            }
                            if (s4Result4 == 0)
                            {
                                text81.Text = "--";
                            }
                            else
                            {
                                text81.Text = s4Result4.ToString("0.0000");
                            }
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (resultThree != null)
                {
                    // Series 2 was hit. Its own Y value fills text71, and series 0, 1 and 3 are
                    // read at its index.
                    try
                    {
                        var s1 = (ColumnSeries)volatilityChartViewModel.barModel.Series[0];
                        var s2 = (ColumnSeries)volatilityChartViewModel.barModel.Series[1];
                        ColumnSeries s4 = null;
                        if (volatilityChartViewModel.barModel.Series.Count > 3)
                        {
                            s4 = (ColumnSeries)volatilityChartViewModel.barModel.Series[3];
                        }
                        _ = (ColumnSeries)volatilityChartViewModel.barModel.Series[2];
                        var axis = (CategoryAxis)volatilityChartViewModel.barModel.Axes[0];
                        // Column index of the series 2 hit. It must be within the label list and
                        // the item lists of series 0, 1 and, if present, 3.
                        int indexResult3 = (int)resultThree.DataPoint.X;
                        if (indexResult3 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c2 = axis.Labels[indexResult3];
                        if (indexResult3 >= s1.Items.Count)
                        {
                            return;
                        }
                        var s1Result1 = s1.Items[indexResult3].Value;
                        if (indexResult3 >= s2.Items.Count)
                        {
                            return;
                        }
                        var s2Result2 = s2.Items[indexResult3].Value;
                        double s4Result4 = 0;
                        if (s4 != null)
                        {
                            if (indexResult3 >= s4.Items.Count)
                            {
                                return;
                            }
                            s4Result4 = s4.Items[indexResult3].Value;
                        }
                        resultThree.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            RisePremiumPlotView.ShowTracker(resultThree);
                            RisePremiumPlotView.ActualModel.RaiseTrackerChanged(resultThree);

                            if (s1Result1 == 0)
                            {
                                text51.Text = "--";
                            }
                            else
                            {
                                text51.Text = s1Result1.ToString("0.0000");
                            }
                            if (s2Result2 == 0)
                            {
                                text61.Text = "--";
                            }
                            else
                            {
                                text61.Text = s2Result2.ToString("0.0000");
                            }

                            if (resultThree.DataPoint.Y == 0)
                            {
                                text71.Text = "--";
                            }
                            else
                            {
                                text71.Text = resultThree.DataPoint.Y.ToString("0.0000");
                            }
                            if (s4Result4 == 0)
                            {
                                text81.Text = "--";
                            }
                            else
                            {
                                text81.Text = s4Result4.ToString("0.0000");
                            }
                            text55.Text = c2;
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (resultFour != null)
                {
                    // Reached only with four series and no hit on series 0..2. The Y value of
                    // series 3 fills text81.
                    try
                    {
                        var s1 = (ColumnSeries)volatilityChartViewModel.barModel.Series[0];
                        var s2 = (ColumnSeries)volatilityChartViewModel.barModel.Series[1];
                        var s3 = (ColumnSeries)volatilityChartViewModel.barModel.Series[2];
                        var axis = (CategoryAxis)volatilityChartViewModel.barModel.Axes[0];
                        // Column index of the series 3 hit. There is no optional series left here,
                        // so all three other lists are required.
                        int indexResult4 = (int)resultFour.DataPoint.X;
                        if (indexResult4 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c3 = axis.Labels[indexResult4];
                        if (indexResult4 >= s1.Items.Count)
                        {
                            return;
                        }
                        var s1Result1 = s1.Items[indexResult4].Value;
                        if (indexResult4 >= s2.Items.Count)
                        {
                            return;
                        }
                        var s2Result2 = s2.Items[indexResult4].Value;
                        if (indexResult4 >= s3.Items.Count)
                        {
                            return;
                        }
                        var s3Result3 = s3.Items[indexResult4].Value;
                        resultFour.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            RisePremiumPlotView.ShowTracker(resultFour);
                            RisePremiumPlotView.ActualModel.RaiseTrackerChanged(resultFour);

                            if (s1Result1 == 0)
                            {
                                text51.Text = "--";
                            }
                            else
                            {
                                text51.Text = s1Result1.ToString("0.0000");
                            }
                            if (s2Result2 == 0)
                            {
                                text61.Text = "--";
                            }
                            else
                            {
                                text61.Text = s2Result2.ToString("0.0000");
                            }
                            if (s3Result3 == 0)
                            {
                                text71.Text = "--";
                            }
                            else
                            {
                                text71.Text = s3Result3.ToString("0.0000");
                            }

                            if (resultFour.DataPoint.Y == 0)
                            {
                                text81.Text = "--";
                            }
                            else
                            {
                                text81.Text = resultFour.DataPoint.Y.ToString("0.0000");
                            }
                            text55.Text = c3;
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Hides the tracker, unlocks the rise/fall refresh and writes the live
        /// StackPanelDataValueModelRise values straight into the rise readouts. Zeros appear as
        /// 0.0000 here, not "--". The four title blocks are then made visible.
        /// </summary>
        private void RisePremiumPlotView_MouseLeave(object sender, MouseEventArgs e)
        {
            RisePremiumPlotView.HideTracker();
            allowRefreashRiseAndDown = true;
            text51.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueFirst.ToString("0.0000");
            text61.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueSecond.ToString("0.0000");
            text71.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueThird.ToString("0.0000");
            text81.Text = volatilityChartViewModel.StackPanelDataValueModelRise.ValueFour.ToString("0.0000");
            text55.Text = volatilityChartViewModel.StackPanelDataValueModelRise.FlatValue.ToString("0.000");
            TitleFirst.Visibility = Visibility.Visible;
            TitleSecond.Visibility = Visibility.Visible;
            TitleThird.Visibility = Visibility.Visible;
            TitleFour.Visibility = Visibility.Visible;

        }
        /// <summary>
        /// Tracker for the fall premium bars. It follows the same hit order and "--" rule as the
        /// rise chart. All series, including the optional fourth, and the axis come from
        /// downBarModel.
        /// </summary>
        private void DownPremiumPlotView_MouseMove(object sender, MouseEventArgs e)
        {
            // This flag is shared with the rise chart, so hovering here also holds back the rise
            // readouts pushed by RefreshData.
            allowRefreashRiseAndDown = false;
            if (volatilityChartViewModel.downBarModel.Series.Count <= 0)
            {
                return;
            }
            MouseMoveNum++;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(DownPremiumPlotView);
                var plotModel = DownPremiumPlotView.ActualModel;
                if (plotModel == null || !plotModel.PlotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }
                // interpolate: false here, so hits snap to existing columns.
                var resultOne = volatilityChartViewModel.downBarModel.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                var resultTwo = volatilityChartViewModel.downBarModel.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                var resultThree = volatilityChartViewModel.downBarModel.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                OxyPlot.TrackerHitResult resultFour = null;
                if (volatilityChartViewModel.downBarModel.Series.Count > 3)
                {
                    resultFour = volatilityChartViewModel.downBarModel.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, interpolate: false);
                }
                // The first non-null hit among series 0..3 picks the branch, and its own Y value
                // goes into the matching Downtext block.
                if (resultOne != null)
                {
                    try
                    {
                        var s2 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[1];
                        var s3 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[2];
                        ColumnSeries s4 = null;
                        if (volatilityChartViewModel.downBarModel.Series.Count > 3)
                        {
                            s4 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[3];
                        }
                        var axis = (CategoryAxis)volatilityChartViewModel.downBarModel.Axes[0];

                        // The truncated X of the hit is the category index into the downBarModel
                        // axis labels and series items.
                        int indexResult1 = (int)resultOne.DataPoint.X;
                        if (indexResult1 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c = axis.Labels[indexResult1];
                        if (indexResult1 >= s2.Items.Count)
                        {
                            return;
                        }
                        var s2Result2 = s2.Items[indexResult1].Value;
                        if (indexResult1 >= s3.Items.Count)
                        {
                            return;
                        }
                        var s3Result3 = s3.Items[indexResult1].Value;
                        // Stays 0 without a fourth series, which makes Downtext81 show "--".
                        double s4Result4 = 0;
                        if (s4 != null)
                        {
                            if (indexResult1 >= s4.Items.Count)
                            {
                                return;
                            }
                            s4Result4 = s4.Items[indexResult1].Value;
                        }
                        resultOne.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DownPremiumPlotView.ShowTracker(resultOne);
                            DownPremiumPlotView.ActualModel.RaiseTrackerChanged(resultOne);
                            Downtext55.Text = c;
                            if (resultOne.DataPoint.Y == 0)
                            {
                                Downtext51.Text = "--";
                            }
                            else
                            {
                                Downtext51.Text = resultOne.DataPoint.Y.ToString("0.0000");
                            }
                            if (s2Result2 == 0)
                            {
                                Downtext61.Text = "--";
                            }
                            else
                            {
                                Downtext61.Text = s2Result2.ToString("0.0000");
                            }
                            if (s3Result3 == 0)
                            {
                                Downtext71.Text = "--";
                            }
                            else
                            {
                                Downtext71.Text = s3Result3.ToString("0.0000");
                            }
                            if (s4Result4 == 0)
                            {
                                Downtext81.Text = "--";
                            }
                            else
                            {
                                Downtext81.Text = s4Result4.ToString("0.0000");
                            }
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (resultTwo != null)
                {
                    // Series 1 was hit. Its own Y value fills Downtext61, and series 0, 2 and 3
                    // are read at the same index.
                    try
                    {
                        var s1 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[0];
                        var s3 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[2];
                        ColumnSeries s4 = null;
                        if (volatilityChartViewModel.downBarModel.Series.Count > 3)
                        {
                            s4 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[3];
                        }
                        var axis = (CategoryAxis)volatilityChartViewModel.downBarModel.Axes[0];
                        int indexResult2 = (int)resultTwo.DataPoint.X;
                        if (indexResult2 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c1 = axis.Labels[indexResult2];
                        if (indexResult2 >= s1.Items.Count)
                        {
                            return;
                        }
                        var s1Result1 = s1.Items[indexResult2].Value;
                        if (indexResult2 >= s3.Items.Count)
                        {
                            return;
                        }
                        var s3Result3 = s3.Items[indexResult2].Value;
                        double s4Result4 = 0;
                        if (s4 != null)
                        {
                            if (indexResult2 >= s4.Items.Count)
                            {
                                return;
                            }
                            s4Result4 = s4.Items[indexResult2].Value;
                        }
                        resultTwo.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DownPremiumPlotView.ShowTracker(resultTwo);
                            DownPremiumPlotView.ActualModel.RaiseTrackerChanged(resultTwo);
                            Downtext55.Text = c1;
                            if (s1Result1 == 0)
                            {
                                Downtext51.Text = "--";
                            }
                            else
                            {
                                Downtext51.Text = s1Result1.ToString("0.0000");
                            }

                            if (resultTwo.DataPoint.Y == 0)
                            {
                                Downtext61.Text = "--";
                            }
                            else
                            {
                                Downtext61.Text = resultTwo.DataPoint.Y.ToString("0.0000");
                            }
                            if (s3Result3 == 0)
                            {
                                Downtext71.Text = "--";
                            }
                            else
                            {
                                Downtext71.Text = s3Result3.ToString("0.0000");
                            }
                            if (s4Result4 == 0)
                            {
                                Downtext81.Text = "--";
                            }
                            else
                            {
                                Downtext81.Text = s4Result4.ToString("0.0000");
                            }
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (resultThree != null)
                {
                    // Series 2 was hit. Its own Y value fills Downtext71.
                    try
                    {
                        var s1 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[0];
                        var s2 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[1];
                        ColumnSeries s4 = null;
                        if (volatilityChartViewModel.downBarModel.Series.Count > 3)
                        {
                            s4 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[3];
                        }
                        var axis = (CategoryAxis)volatilityChartViewModel.downBarModel.Axes[0];
                        int indexResult3 = (int)resultThree.DataPoint.X;
                        if (indexResult3 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c2 = axis.Labels[indexResult3];
                        if (indexResult3 >= s1.Items.Count)
                        {
                            return;
                        }
                        var s1Result1 = s1.Items[indexResult3].Value;
                        if (indexResult3 >= s2.Items.Count)
                        {
                            return;
                        }
                        var s2Result2 = s2.Items[indexResult3].Value;
                        double s4Result4 = 0;
                        if (s4 != null)
                        {
                            if (indexResult3 >= s4.Items.Count)
                            {
                                return;
                            }
                            s4Result4 = s4.Items[indexResult3].Value;
                        }
                        resultThree.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DownPremiumPlotView.ShowTracker(resultThree);
                            DownPremiumPlotView.ActualModel.RaiseTrackerChanged(resultThree);

                            if (s1Result1 == 0)
                            {
                                Downtext51.Text = "--";
                            }
                            else
                            {
                                Downtext51.Text = s1Result1.ToString("0.0000");
                            }
                            if (s2Result2 == 0)
                            {
                                Downtext61.Text = "--";
                            }
                            else
                            {
                                Downtext61.Text = s2Result2.ToString("0.0000");
                            }

                            if (resultThree.DataPoint.Y == 0)
                            {
                                Downtext71.Text = "--";
                            }
                            else
                            {
                                Downtext71.Text = resultThree.DataPoint.Y.ToString("0.0000");
                            }
                            if (s4Result4 == 0)
                            {
                                Downtext81.Text = "--";
                            }
                            else
                            {
                                Downtext81.Text = s4Result4.ToString("0.0000");
                            }
                            Downtext55.Text = c2;
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (resultFour != null)
                {
                    // Reached only when downBarModel has four series and series 3 is the first
                    // hit. Its own Y value fills Downtext81.
                    try
                    {
                        var s1 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[0];
                        var s2 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[1];
                        var s3 = (ColumnSeries)volatilityChartViewModel.downBarModel.Series[2];
                        var axis = (CategoryAxis)volatilityChartViewModel.downBarModel.Axes[0];
                        int indexResult4 = (int)resultFour.DataPoint.X;
                        if (indexResult4 >= axis.Labels.Count)
                        {
                            return;
                        }
                        var c3 = axis.Labels[indexResult4];
                        if (indexResult4 >= s1.Items.Count)
                        {
                            return;
                        }
                        var s1Result1 = s1.Items[indexResult4].Value;
                        if (indexResult4 >= s2.Items.Count)
                        {
                            return;
                        }
                        var s2Result2 = s2.Items[indexResult4].Value;
                        if (indexResult4 >= s3.Items.Count)
                        {
                            return;
                        }
                        var s3Result3 = s3.Items[indexResult4].Value;
                        resultFour.PlotModel = plotModel;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            DownPremiumPlotView.ShowTracker(resultFour);
                            DownPremiumPlotView.ActualModel.RaiseTrackerChanged(resultFour);

                            if (s1Result1 == 0)
                            {
                                Downtext51.Text = "--";
                            }
                            else
                            {
                                Downtext51.Text = s1Result1.ToString("0.0000");
                            }
                            if (s2Result2 == 0)
                            {
                                Downtext61.Text = "--";
                            }
                            else
                            {
                                Downtext61.Text = s2Result2.ToString("0.0000");
                            }
                            if (s3Result3 == 0)
                            {
                                Downtext71.Text = "--";
                            }
                            else
                            {
                                Downtext71.Text = s3Result3.ToString("0.0000");
                            }

                            if (resultFour.DataPoint.Y == 0)
                            {
                                Downtext81.Text = "--";
                            }
                            else
                            {
                                Downtext81.Text = resultFour.DataPoint.Y.ToString("0.0000");
                            }
                            Downtext55.Text = c3;
                        }));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Restores the fall readouts from StackPanelDataValueModelDown with four decimals, or
        /// three for the flat value, without the "--" rule. It also re-enables the shared rise/fall
        /// refresh and shows the four right-hand titles.
        /// </summary>
        private void DownPremiumPlotView_MouseLeave(object sender, MouseEventArgs e)
        {
            DownPremiumPlotView.HideTracker();
            allowRefreashRiseAndDown = true;
            Downtext81.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueFour.ToString("0.0000");
            Downtext51.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueFirst.ToString("0.0000");
            Downtext61.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueSecond.ToString("0.0000");
            Downtext71.Text = volatilityChartViewModel.StackPanelDataValueModelDown.ValueThird.ToString("0.0000");
            Downtext55.Text = volatilityChartViewModel.StackPanelDataValueModelDown.FlatValue.ToString("0.000");
            TitleFirstRight.Visibility = Visibility.Visible;
            TitleSecondRight.Visibility = Visibility.Visible;
            TitleThirdRight.Visibility = Visibility.Visible;
            TitleFourRight.Visibility = Visibility.Visible;
        }


        #endregion

        #region 上下切换

        /// <summary>
        /// Hidden, not Collapsed, so the hidden plot keeps its layout slot while the other is
        /// shown.
        /// </summary>
        private void TabItem2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            plotOne.Visibility = Visibility.Hidden;
            plotTwo.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The reverse switch; the hidden plot again keeps its layout slot.
        /// </summary>
        private void TabItem1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            plotOne.Visibility = Visibility.Visible;
            plotTwo.Visibility = Visibility.Hidden;
        }
        #endregion

        #region 插件关闭
        /// <summary>
        /// Calls T2Uint with the view model's name and stops the view model's own dispatcherTimer.
        /// The one-shot timer of this control is not touched here.
        /// </summary>
        private void VolatilityChart_PluginClosed(object sender, EventArgs e)
        {
            TradeUtility.getInstance().T2Uint("VolatilityChartViewModel");
            volatilityChartViewModel.dispatcherTimer.Stop();
        }

        #endregion

        #region  K线指数相关
        /// <summary>
        /// Created by the field initializer, so VolatilityChart_Loaded can call SetCodeKey before
        /// the K tab has loaded.
        /// </summary>
        private VolatilityIndexKLineFromQUABERIX kLineFromQUABERIX = new VolatilityIndexKLineFromQUABERIX();
        private void TabItemK_Loaded(object sender, RoutedEventArgs e)
        {
            // One instance is reused across repeated Loaded events, so a code key that is already
            // set stays in effect when the tab content is reattached.
            if (kLineFromQUABERIX == null)
            {
                kLineFromQUABERIX = new VolatilityIndexKLineFromQUABERIX();
            }
            TabItemK.Content = kLineFromQUABERIX;
           
        }

        /// <summary>
        /// A double-click on an index row points the K-line control at that row's IndexCode.
        /// Nothing happens when no row is selected or when the item is not a VolatilityIndelModel.
        /// </summary>
        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var index = VolatilityIndexDataGrid.SelectedItem as OptionsCommonLibs.VolatilityIndelModel;
            if (index == null)
            {
                return;
            }
            QuoteCode qc = new QuoteCode();
            qc.ProdCode = index.IndexCode;
            qc.MarketCode = "OPTION-I.O.51";
            kLineFromQUABERIX.SetCodeKey(qc);
        }




        /// <summary>
        /// Cleared by the first click on either single-chart radio button, after which those clicks
        /// no longer start the timer.
        /// </summary>
        private bool isFirstClick = true;
        #endregion 


        #region 涨跌幅溢价和微笑效应切换


        /// <summary>
        /// 涨跌幅
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(Dictionary<string, int> value, string srcHandleID = null)
        {
            // The keys "smile" and "riseAndDown" set the pop-out counters, and a missing key
            // leaves its counter as it was. A 0 lets the next click create a new window; any other
            // value makes clicks only focus the existing one.
            if (value.ContainsKey("smile"))
            {
                Left_MouseLeftButtonDownNum = value["smile"];
            }
            if (value.ContainsKey("riseAndDown"))
            {
                Right_MouseLeftButtonDownNum = value["riseAndDown"];
            }
        }

        /// <summary>
        /// Opens RiseAndDownChart and then sets the counter to 1, so later clicks only focus that
        /// window. If a message sets the counter to a non-zero value before any window was created
        /// here, riseAndDownChart is null and the click does nothing.
        /// </summary>
        private void Right_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Right_MouseLeftButtonDownNum == 0)
            {
                riseAndDownChart = new RiseAndDownChart();
                riseAndDownChart.Show();
                Right_MouseLeftButtonDownNum = 1;
            }
            else
            {
                if (riseAndDownChart != null)
                {
                    riseAndDownChart.Focus();
                }
            }
        }
        /// <summary>
        /// Opens SmileChart on the same rules. A 0 counter creates and shows a new window;
        /// otherwise the stored window is focused, or nothing happens if none was created yet.
        /// </summary>
        private void Left_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Left_MouseLeftButtonDownNum == 0)
            {
                maxSmileChart = new SmileChart();
                maxSmileChart.Show();
                Left_MouseLeftButtonDownNum = 1;
            }
            else
            {
                if (maxSmileChart != null)
                {
                    maxSmileChart.Focus();
                }
            }
        }
        #endregion


        #region  期权变化表格变化

        /// <summary>
        /// Spreads the container's width change evenly over the grid columns, with 670 as the
        /// threshold: growth counts only from 670 up, and shrinking counts only down to 670.
        /// Examples with 5 columns: 800→900 adds 20 to each column, 600→700 counts from 670 and
        /// adds 6 to each, and 800→600 stops at 670 and takes 26 from each.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double oldWidth = e.PreviousSize.Width;
            double newWidth = e.NewSize.Width;
            double minWidth = 670;
            if (newWidth > minWidth)
            {
                if (oldWidth < minWidth)
                {
                    oldWidth = minWidth;
                }
                // Each column's ActualWidth is the base, so the columns need fixed pixel widths
                // first (see GridContainsHsDataGrid_Loaded).
                var wcha = (newWidth - oldWidth) / (this.VolatilityIndexDataGrid.Columns.Count);
                foreach (var item in this.VolatilityIndexDataGrid.Columns)
                {
                    item.Width = new DataGridLength(item.ActualWidth + wcha);
                }
            }
            else
            {
                if (oldWidth > minWidth)
                {
                    newWidth = minWidth;
                }
                // In the shrink branch the clamped newWidth makes the difference negative, so each
                // column loses an equal share.
                var wcha = (newWidth - oldWidth) / (this.VolatilityIndexDataGrid.Columns.Count);
                foreach (var item in this.VolatilityIndexDataGrid.Columns)
                {
                    item.Width = new DataGridLength(item.ActualWidth + wcha);
                }
            }
        }
        #endregion

        #region  关于插件浮动和插件Loaded

        /// <summary>
        /// Clearing Owner detaches the floating window from its owner window, so WPF no longer
        /// keeps it above that window or minimizes and closes it along with it.
        /// </summary>
        private void PluginBase_PluginFloated(object sender, EventArgs e)
        {
            this.FloatWindow.Owner = null;
        }

        /// <summary>
        /// Turns each column's current rendered width into a fixed pixel width, so the per-column
        /// arithmetic in Grid_SizeChanged starts from absolute values.
        /// </summary>
        private void GridContainsHsDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (DataGridColumn column in this.VolatilityIndexDataGrid.Columns)
            {
                column.Width = new DataGridLength(column.ActualWidth);
            }
        }

        /// <summary>
        /// Applies the same Owner detach when the plugin loads.
        /// </summary>
        private void PluginBase_Loaded(object sender, RoutedEventArgs e)
        {
            this.FloatWindow.Owner = null;
        }

        #endregion

        #region 视图切换
        /// <summary>
        /// Shows view 1 alone and starts the one-shot timer so its data is rebuilt. The other view
        /// switches only change visibility.
        /// </summary>
        private void item1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dispatcherTimer.Start();
            item1.Visibility = Visibility.Visible;
            item2.Visibility = Visibility.Collapsed;
            item3.Visibility = Visibility.Collapsed;
            item4.Visibility = Visibility.Collapsed;
            item5.Visibility = Visibility.Collapsed;
        }

        private void item2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            item2.Visibility = Visibility.Visible;
            item1.Visibility = Visibility.Collapsed;
            item3.Visibility = Visibility.Collapsed;
            item4.Visibility = Visibility.Collapsed;
            item5.Visibility = Visibility.Collapsed;
        }
        private void item3_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            item3.Visibility = Visibility.Visible;
            item2.Visibility = Visibility.Collapsed;
            item1.Visibility = Visibility.Collapsed;
            item4.Visibility = Visibility.Collapsed;
            item5.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Calls StockYieldDistribution.flushOxyPlot before view 4 is made visible.
        /// </summary>
        private void item4_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StockYieldDistribution.flushOxyPlot();
            item5.Visibility = Visibility.Collapsed;
            item3.Visibility = Visibility.Collapsed;
            item2.Visibility = Visibility.Collapsed;
            item1.Visibility = Visibility.Collapsed;
            item4.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Shows view 5 alone without starting a refresh.
        /// </summary>
        private void item5_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            item4.Visibility = Visibility.Collapsed;
            item3.Visibility = Visibility.Collapsed;
            item2.Visibility = Visibility.Collapsed;
            item1.Visibility = Visibility.Collapsed;
            item5.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
