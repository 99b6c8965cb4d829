/*
 * Shows an options volatility smile in two chart views, a single call-or-put chart and an
 * all-in-one chart, and keeps a panel of text boxes beside each in step with either the view
 * model's pushed values or the point under the mouse. The view model calls RefreshData with a tab
 * type to push its current flat values. Moving the mouse over a chart clears allowRefreashSmile,
 * so those pushes are ignored while the tracker drives the text boxes; leaving the chart allows
 * them again. Radio buttons switch which chart and panel are visible and queue a reload on the
 * dispatcher. The first call or put click also starts a one-shot timer that queues one more
 * reload.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using OptionsCommonLibs.Model;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// SmileChart.xaml 的交互逻辑
    /// </summary>
    public partial class SmileChart : HsWindow
    {
        /// <summary>
        /// Used as a one-shot: flushPayOff stops it on its first tick, and it is started only by
        /// the first call or put radio click.
        /// </summary>
        DispatcherTimer dispatcherTimer = new DispatcherTimer();
        SmileChartViewModel smileChartViewModel;      
        /// <summary>
        /// Shared by both charts: a mouse move over either chart sets it false, so RefreshData
        /// writes nothing until a MouseLeave handler sets it back to true.
        /// </summary>
        private bool allowRefreashSmile = true;  //鼠标离开PlotView时，跟随鼠标移动刷新中间值盘口数据显示

        /// <summary>
        /// Holds the last converted mouse position; each handled move replaces it.
        /// </summary>
        private OxyMouseEventArgs oxyMouseEventArgs = new OxyMouseEventArgs();
        /// <summary>
        /// Move counter shared by both charts. Starting at 1, the first move makes it 2 and is
        /// handled, and the next makes it 3 and is skipped. So only every second MouseMove event,
        /// counted across both charts, does the nearest-point work.
        /// </summary>
        int MouseMoveNum = 1;

        /// <summary>
        /// Cleared by whichever of the two call/put radio buttons is clicked first, so the timer is
        /// started once per window.
        /// </summary>
        bool isFirstClick = true;
        public SmileChart()
        {
            InitializeComponent();

            smileChartViewModel = new SmileChartViewModel();
            this.DataContext = smileChartViewModel;
            // Hands the view model this window's RefreshData, so the view model can push fresh
            // values into the text boxes by tab type.
            smileChartViewModel.RefreshData = RefreshData;
            // The timer handler is attached only once the window has loaded.
            Loaded += SmileChart_Loaded;
        }
        /// <summary>
        /// 设置定时器
        /// </summary>
        private void SetTimer()
        {
            dispatcherTimer.Tick += new EventHandler(flushPayOff);
            // One millisecond, so after a Start the single tick fires almost at once on the UI
            // dispatcher.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 1);
        }
        /// <summary>
        /// 窗体载入时，设置定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SmileChart_Loaded(object sender, RoutedEventArgs e)
        {
            SetTimer();
        }

        /// <summary>
        /// 刷新弹出窗口数据
        /// </summary>
        /// <param name="type"></param>
        private void RefreshData(int type)
        {
            // Each branch writes only while the mouse is off the charts. A type matching none of
            // the three branches, or any type while allowRefreashSmile is false, leaves the text
            // unchanged. The first value is shown with three decimals and the rest with four; for
            // example, 2.85 becomes "2.850" and 0.07 becomes "0.0700".
            if (type == (int)TabType.SmileInitRealData && allowRefreashSmile == true)
            {
                text11.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                text21.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValueCall.ToString("0.0000");
                text31.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValueBuyOneCall.ToString("0.0000");
                text41.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValueSaleOneCall.ToString("0.0000");
            }
            else if (type == (int)TabType.SmileInitRealDataPut && allowRefreashSmile == true)
            {
                text11.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                text21.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValuePut.ToString("0.0000");
                text31.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValueBuyOnePut.ToString("0.0000");
                text41.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValueSaleOnePut.ToString("0.0000");
            }
            else if (type == (int)TabType.SmileAllInitRealData && allowRefreashSmile == true)
            {
                // The all-in-one panel has its own text boxes and shows only the first value plus
                // one call value and one put value.
                text12.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                text31All.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValueCall.ToString("0.0000");
                text41All.Text = smileChartViewModel.SmileDataValueModelFlat.FlatValuePut.ToString("0.0000");
            }
        }

        /// <summary>
        /// PlotView鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveChartPlotView_MouseMove(object sender, MouseEventArgs e)
        {
            // Set before any check, so even a move outside the plot area or over an empty chart
            // stops pushed updates until the mouse leaves.
            allowRefreashSmile = false;  //锁定数据刷新

            if (smileChartViewModel.PayOffChart.Series.Count <= 0)
                return;

            MouseMoveNum += 1;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotView);
                var plotModel = LiveChartPlotView.ActualModel;
                var plotArea = plotModel.PlotArea;
                // Positions over the axes or margins are ignored; only points inside the plot area
                // move the tracker.
                if (!plotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }

                // Series 0 supplies the tracker point and the first X/Y pair shown. Passing false
                // asks OxyPlot for the nearest actual data point rather than an interpolated one.
                var result = smileChartViewModel.PayOffChart.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, false);
                if (result != null)
                {
                    // Series 1 and 2 are read by index. If either lookup returns null or throws,
                    // the text boxes keep their previous values.
                    try
                    {
                        var resultBuy1 = smileChartViewModel.PayOffChart.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        if (resultBuy1 == null)
                        {
                            return;
                        }
                        var resultSale1 = smileChartViewModel.PayOffChart.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        if (resultSale1 == null)
                        {
                            return;
                        }
                        // Ties the hit result to this chart's model before it is handed to the
                        // tracker.
                        result.PlotModel = plotModel;
                        // Queued on the application dispatcher, so the tracker and text update run
                        // after the current mouse event finishes.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            LiveChartPlotView.ShowTracker(result);
                            LiveChartPlotView.ActualModel.RaiseTrackerChanged(result);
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
        /// PlotView鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveChartPlotView_MouseLeave(object sender, MouseEventArgs e)
        {
            //允许数据刷新
            allowRefreashSmile = true;  //解锁数据刷新
            // Removes the tracker and refills the panel from the view model's latest flat values.
            // The layout follows callPutType: 1 gives the call layout, and any other value gives
            // the put layout.
            LiveChartPlotView.HideTracker();

            if (smileChartViewModel.callPutType == 1)
                RefreshData((int)TabType.SmileInitRealData);
            else
                RefreshData((int)TabType.SmileInitRealDataPut);
        }

        //All
        /// <summary>
        /// PlotView鼠标移动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveChartPlotViewAll_MouseMove(object sender, MouseEventArgs e)
        {
            allowRefreashSmile = false;  //锁定数据刷新

            // Same flow as the single chart, but for the all-in-one chart and its own panel.
            if (smileChartViewModel.PayOffChartAll.Series.Count <= 0)
                return;

            MouseMoveNum += 1;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotViewAll);
                var plotModel = LiveChartPlotViewAll.ActualModel;
                var plotArea = plotModel.PlotArea;
                if (!plotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }

                var result = smileChartViewModel.PayOffChartAll.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, false);
                if (result != null)
                {
                    try
                    {
                        // Series 1 gives the call value and series 3 the put value. The X shown
                        // comes from the call point, while series 0 only positions the tracker.
                        var resultCall = smileChartViewModel.PayOffChartAll.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        if (resultCall == null)
                        {
                            return;
                        }
                        var resultPut = smileChartViewModel.PayOffChartAll.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        if (resultPut == null)
                        {
                            return;
                        }
                        result.PlotModel = plotModel;
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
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
        /// PlotView鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveChartPlotViewAll_MouseLeave(object sender, MouseEventArgs e)
        {
            allowRefreashSmile = true;  //解锁数据刷新
            LiveChartPlotViewAll.HideTracker();

            // Refills the all-in-one panel from the view model's latest values.
            RefreshData((int)TabType.SmileAllInitRealData);
        }


        /// <summary>
        ///  全周显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsRadioButtonAll_Click(object sender, RoutedEventArgs e)
        {
            // Swaps to the all-in-one chart and panel. The reload is queued, so it runs after this
            // click handler returns; this handler neither changes callPutType nor starts the
            // timer.
            LiveChartPlotViewGrid.Visibility = Visibility.Hidden;   //隐藏
            LiveChartPlotViewAllGrid.Visibility = Visibility.Visible;  //显示

            DataStackPanel.Visibility = Visibility.Hidden;   //隐藏
            DataStackPanelAll.Visibility = Visibility.Visible;  //显示
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                smileChartViewModel.TimeInitDataGridTAll(smileChartViewModel.SelectedOptionModel.OptionSimpleName, smileChartViewModel.SelectedOptionNum.OptionNumName);
            }));
        }

        private void HsRadioButton2_Click(object sender, RoutedEventArgs e)
        {
            LiveChartPlotViewGrid.Visibility = Visibility.Visible;   //显示
            LiveChartPlotViewAllGrid.Visibility = Visibility.Hidden;  //隐藏

            DataStackPanel.Visibility = Visibility.Visible;   //显示
            DataStackPanelAll.Visibility = Visibility.Hidden;  //隐藏
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Set inside the queued action, so callPutType changes only when the reload runs.
                // The value 2 makes MouseLeave use the put layout.
                smileChartViewModel.callPutType = 2;

                smileChartViewModel.TimeInitDataGridT(smileChartViewModel.SelectedOptionModel.OptionSimpleName, smileChartViewModel.SelectedOptionNum.OptionNumName);
            }));

            // Only the first click on either call/put button starts the one-shot timer, giving one
            // extra reload shortly after the first one.
            if (isFirstClick)
            {
                dispatcherTimer.Start();
                isFirstClick = false;
            }
        }

        private void HsRadioButton1_Click(object sender, RoutedEventArgs e)
        {
            LiveChartPlotViewGrid.Visibility = Visibility.Visible;   //显示
            LiveChartPlotViewAllGrid.Visibility = Visibility.Hidden;  //隐藏

            DataStackPanel.Visibility = Visibility.Visible;   //显示
            DataStackPanelAll.Visibility = Visibility.Hidden;  //隐藏
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The value 1 makes MouseLeave use the call layout.
                smileChartViewModel.callPutType = 1;
                smileChartViewModel.TimeInitDataGridT(smileChartViewModel.SelectedOptionModel.OptionSimpleName, smileChartViewModel.SelectedOptionNum.OptionNumName);
            }));
            if (isFirstClick)
            {
                dispatcherTimer.Start();
                isFirstClick = false;
            }
        }
        /// <summary>
        /// 周期刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flushPayOff(object sender, EventArgs e)
        {
            // Reloads with the current selection and callPutType, then stops the timer, so each
            // Start yields exactly one reload.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                smileChartViewModel.TimeInitDataGridT(smileChartViewModel.SelectedOptionModel.OptionSimpleName, smileChartViewModel.SelectedOptionNum.OptionNumName);
            }));   //单周期刷新
            dispatcherTimer.Stop();
        }

        private void HsWindow_Closed(object sender, EventArgs e)
        {
            TradeUtility.getInstance().T2Uint($"SmileChartViewModel");
            // The close notice is a one-entry dictionary mapping "smile" to 0, published from
            // "SmileChartViewModel" to the "VolatilityChart" target.
            Dictionary<string, int> closeWindowDict = new Dictionary<string, int>();
            closeWindowDict.Add("smile", 0);
            UcfContext.EventAggregator.Publish<Dictionary<string, int>>(closeWindowDict, true, "SmileChartViewModel", new string[] { "VolatilityChart" });
            // Stops the view model's own timer, which is separate from this window's one-shot
            // timer.
            smileChartViewModel.dispatcherTimer.Stop();
        }
    }
}
