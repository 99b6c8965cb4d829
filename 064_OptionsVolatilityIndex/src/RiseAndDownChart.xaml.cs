/*
 * Shows two OxyPlot column charts, one for rise data and one for down data, and keeps a row of
 * value text blocks under each chart matched to either the view model's current figures or the
 * column under the mouse. The constructor creates the view model and gives it RefreshData as a
 * callback. RefreshData queues work on the UI dispatcher: it slides each flat-value panel sideways
 * to the column that matches the flat value and, when live refresh is allowed, copies the view
 * model's values into the text blocks. Moving the mouse over a chart clears that shared allow
 * flag, finds the nearest column and shows its category and all series values for it. Leaving the
 * chart restores the view model's values and sets the flag again. Closing the window publishes a
 * notice, calls TradeUtility with the view model's name and stops the view model's timer.
 */
using CommonDataInterfaceCenter;
using OptionsCommonLibs.Model;
using CSRedis;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// RiseAndDownChart.xaml 的交互逻辑
    /// </summary>
    public partial class RiseAndDownChart : HsWindow
    {

        /// <summary>
        /// Gate shared by both charts. RefreshData rewrites the text blocks only while this is
        /// true. Either MouseMove handler sets it to false as its first step, even when it then
        /// returns early. Either MouseLeave handler sets it back to true. While the pointer is over
        /// a chart, live pushes from the view model therefore cannot overwrite the hover readout.
        /// </summary>
        bool allowRefreashRiseAndDown = true;
        /// <summary>
        /// OxyPlot version of the last processed mouse position. Each processed move replaces it
        /// before it is read, so the instance created here only fills the field until the first
        /// move.
        /// </summary>
        private OxyMouseEventArgs oxyMouseEventArgs = new OxyMouseEventArgs();
        /// <summary>
        /// Counter that both MouseMove handlers share to drop every other event. It is incremented
        /// before the check, and events that leave it odd are ignored. Starting at 1, the first
        /// move makes it 2 and is handled, and the second makes it 3 and is skipped. Because it is
        /// shared, moves over the rise chart and the down chart count together.
        /// </summary>
        private int MouseMoveNum = 1;

        /// <summary>
        /// View model that supplies the two bar models, the sorted strike price lists, the rise and
        /// down panel value models and the dispatcher timer. One instance is created per window and
        /// is also the DataContext.
        /// </summary>
        private RiseAndDownChartViewModel riseAndDownChartViewModel;

        /// <summary>
        /// InitializeComponent must run first so that the named controls exist. The view model is
        /// then bound as DataContext and given RefreshData as its callback. From then on the view
        /// model decides when RefreshData runs and which type code it passes.
        /// </summary>
        public RiseAndDownChart()
        {
            InitializeComponent();


            riseAndDownChartViewModel = new RiseAndDownChartViewModel();
            this.DataContext = riseAndDownChartViewModel;
            riseAndDownChartViewModel.RefreshData = new RefreshDataDelegate(RefreshData);
        }

        /// <summary>
        /// All work is queued with BeginInvoke on the application dispatcher. The method can
        /// therefore be called from a non-UI thread, and it returns before any control changes.
        /// Panel placement runs on every call whatever the type. The text update needs both the
        /// matching type code and the open gate. The size and state handlers call this with 0;
        /// whether that also rewrites the text depends on 0 equalling
        /// TabType.RiseAndDownInitRealData.
        /// </summary>
        private void RefreshData(int type)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {

                #region 主力连续合约悬浮数据
                // Both strike lists must be non-empty. Otherwise both panels keep their previous
                // margins, and the width division below never divides by a zero count.
                if (riseAndDownChartViewModel.currentRiseStrikePriceList.Count > 0 && riseAndDownChartViewModel.currentDownStrikePriceList.Count > 0)
                {
                    //主力合约合约左右偏移
                    int currentRiseOffset = riseAndDownChartViewModel.currentRiseStrikePriceList.Count;
                    // This is the view model's own list and not a copy, so Sort reorders the view
                    // model's rise strikes in place, in ascending order.
                    List<double> currentRiseStrikePriceList = riseAndDownChartViewModel.currentRiseStrikePriceList;
                    currentRiseStrikePriceList.Sort();
                    // A linear scan looks for the first strike exactly equal to FlatValue, using
                    // plain double equality. The offset becomes that strike's 1-based position, so
                    // index 3 gives 4. If no strike matches exactly, the offset keeps the value
                    // Count and the panel is pushed to the right end of its parent.
                    for (int i = 0; i < currentRiseStrikePriceList.Count; i++)
                    {
                        if (currentRiseStrikePriceList[i] == riseAndDownChartViewModel.StackPanelDataValueModelRise.FlatValue)
                        {
                            currentRiseOffset = i + 1;
                            break;
                        }
                    }
                    // Same search on the down side. It sorts the view model's down list in place
                    // and matches against the down panel model's FlatValue.
                    int currentDownOffset = riseAndDownChartViewModel.currentDownStrikePriceList.Count;
                    List<double> currentDownStrikePriceList = riseAndDownChartViewModel.currentDownStrikePriceList;
                    currentDownStrikePriceList.Sort();
                    for (int i = 0; i < currentDownStrikePriceList.Count; i++)
                    {
                        if (currentDownStrikePriceList[i] == riseAndDownChartViewModel.StackPanelDataValueModelDown.FlatValue)
                        {
                            currentDownOffset = i + 1;
                            break;
                        }
                    }

                    //根据主力连续合约左右偏移量 = 每个柱子的宽度 * 偏移组合合约偏移的第几个（组合合约平值第一项）
                    double currentRiseStrikePriceOffset = this.flatPanelRiseParent.ActualWidth / currentRiseStrikePriceList.Count * currentRiseOffset;
                    //偏移算法同上
                    double currentDownStrikePriceOffset = this.flatPanelDownParent.ActualWidth / currentDownStrikePriceList.Count * currentDownOffset;
                    // Example: a parent 700 wide with 10 sorted strikes and the flat value at
                    // index 3 gives offset 4, so 700 / 10 * 4 = 280, the right edge of the fourth
                    // column. Subtracting 70 sets the left margin to 210. A small offset can go
                    // negative: width 700, 20 strikes and offset 1 give 35 - 70 = -35. Before
                    // layout, ActualWidth is 0 and the margin becomes -70.
                    this.flatPanelRise.Margin = new Thickness(currentRiseStrikePriceOffset - 70, 0, 0, 9);
                    this.flatPanelDown.Margin = new Thickness(currentDownStrikePriceOffset - 70, 0, 0, 9);
                }
                #endregion
                // Only this type code with the gate open copies values into the text blocks: four
                // decimals for the series values, three for the flat value. During a hover the
                // gate is closed and these pushes are skipped. MouseLeave later restores the same
                // fields from the view model.
                if (type == (int)TabType.RiseAndDownInitRealData && allowRefreashRiseAndDown)
                {
                    //平台价格值
                    text51.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueFirst.ToString("0.0000");
                    text61.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueSecond.ToString("0.0000");
                    text71.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueThird.ToString("0.0000");
                    text81.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueFour.ToString("0.0000");
                    text55.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.FlatValue.ToString("0.000");

                    Downtext81.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueFour.ToString("0.0000");
                    Downtext51.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueFirst.ToString("0.0000");
                    Downtext61.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueSecond.ToString("0.0000");
                    Downtext71.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueThird.ToString("0.0000");
                    Downtext55.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.FlatValue.ToString("0.000");
                }

            }));
        }

        /// <summary>
        /// Turns the pointer position on the rise chart into a readout of one category across all
        /// series. It closes the refresh gate, drops empty charts and every other event, and
        /// converts the position to OxyPlot coordinates. It ignores points outside the plot area
        /// and asks each series for its nearest point. The first series, in order 0 to 3, that
        /// reports a hit supplies the category index and the tracker. The other series' values are
        /// read from their items at that same index.
        /// </summary>
        private void RisePremiumPlotView_MouseMove(object sender, MouseEventArgs e)
        {
            // This is set before any early return. Even a skipped move, or one outside the plot
            // area, stops RefreshData from overwriting the readout until MouseLeave runs.
            this.allowRefreashRiseAndDown = false;

            if (riseAndDownChartViewModel.barModel.Series.Count <= 0)
            {
                return;
            }

            // Thinning step: only events that leave the shared counter even go on to the
            // nearest-point search below.
            if (++MouseMoveNum % 2 != 0)
            {
                return;
            }

            // Converts the WPF event into an OxyPlot position relative to RisePremiumPlotView.
            // This is the coordinate space that PlotArea.Contains and GetNearestPoint use.
            oxyMouseEventArgs = e.ToMouseEventArgs(RisePremiumPlotView);
            var model = this.RisePremiumPlotView.ActualModel;
            // If there is no rendered model yet, or the pointer is over the axes or margins rather
            // than the plot area, nothing is shown and the previous readout stays.
            if (model != null)
            {
                var plotArea = model.PlotArea;
                if (!plotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }
            }
            else
            {
                return;
            }
            // Series 1 and 2 are indexed unconditionally and outside the try. Once any series
            // exists, the chart is therefore expected to hold at least three; a fourth is
            // optional. Each call passes true as the interpolate argument and may return null when
            // that series has no nearby point.
            var result = riseAndDownChartViewModel.barModel.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, true);
            var result2 = riseAndDownChartViewModel.barModel.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, true);
            var result3 = riseAndDownChartViewModel.barModel.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, true);
            TrackerHitResult result4 = null;
            if (riseAndDownChartViewModel.barModel.Series.Count > 3)
            {
                result4 = riseAndDownChartViewModel.barModel.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, true);
            }
            // The branch order gives series 0 priority. If several series report a hit, the
            // lowest-numbered one decides the category index and which hit the tracker shows.
            if (result != null)
            {
                try
                {
                    // The casts assume every series is a ColumnSeries and that Axes[0] is a
                    // CategoryAxis. A failed cast throws inside the try and is swallowed by the
                    // empty catch, which leaves the readout unchanged.
                    OxyPlot.Series.ColumnSeries s2 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[1];
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[2];
                    OxyPlot.Series.ColumnSeries s4 = null;
                    if (riseAndDownChartViewModel.barModel.Series.Count > 3)
                    {
                        s4 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[3];
                    }

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.barModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result.DataPoint.X;
                    // Each bounds check returns without updating anything when the index is past
                    // the labels or past a series' items. Series of unequal length therefore end
                    // the handler quietly rather than throwing here.
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];

                    if (index >= s2.Items.Count)
                    {
                        return;
                    }
                    double S2Result2 = s2.Items[index].Value;

                    if (index >= s3.Items.Count)
                    {
                        return;
                    }
                    double S3Result3 = s3.Items[index].Value;

                    // Stays 0 when there is no fourth series, and 0 is displayed as "--" below.
                    double S4Result4 = 0;
                    if (s4 != null)
                    {
                        if (index >= s4.Items.Count)
                        {
                            return;
                        }
                        S4Result4 = s4.Items[index].Value;
                    }

                    // Attaches the chart's actual model to the hit before it is passed to
                    // ShowTracker and RaiseTrackerChanged.
                    result.PlotModel = model;
                    // The handler is already on the UI thread. BeginInvoke queues the update to
                    // run after the handler returns, using the label and values captured above.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // ShowTracker draws the tracker for the hit. RaiseTrackerChanged raises
                        // the model's TrackerChanged event with the same hit.
                        RisePremiumPlotView.ShowTracker(result);
                        RisePremiumPlotView.ActualModel.RaiseTrackerChanged(result);

                        // During a hover the flat-value slot shows the category label. The four
                        // slots map series 0 to 3 onto text51, text61, text71 and text81. An exact
                        // zero in any series is shown as "--" rather than 0.0000.
                        text55.Text = CategoryAxisResult;
                        //设置line series1
                        if (result.DataPoint.Y == 0)
                        {
                            text51.Text = "--";
                        }
                        else
                        {
                            text51.Text = result.DataPoint.Y.ToString("0.0000");
                        }
                        if (S2Result2 == 0)
                        {
                            text61.Text = "--";
                        }
                        else
                        {
                            text61.Text = S2Result2.ToString("0.0000");
                        }
                        if (S3Result3 == 0)
                        {
                            text71.Text = "--";
                        }
                        else
                        {
                            text71.Text = S3Result3.ToString("0.0000");
                        }
                        if (S4Result4 == 0)
                        {
                            text81.Text = "--";
                        }
                        else
                        {
                            text81.Text = S4Result4.ToString("0.0000");
                        }
                    }));
                }
                catch (Exception ex)
                {
                }

            }
            else if (result2 != null)
            {
                // Reached only when series 0 had no hit. It mirrors the branch above, with series
                // 1 as the hovered series: its value comes from result2's Y into text61, while
                // series 0, 2 and 3 are read from their items at the same index.
                try
                {
                    OxyPlot.Series.ColumnSeries s1 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[0];
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[2];
                    OxyPlot.Series.ColumnSeries s4 = null;
                    if (riseAndDownChartViewModel.barModel.Series.Count > 3)
                    {
                        s4 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[3];
                    }

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.barModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result2.DataPoint.X;
                    // Same bounds rule: an index past the labels or past the items of series 0, 2
                    // or 3 ends the handler without changing the readout.
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];
                    if (index >= s1.Items.Count)
                    {
                        return;
                    }
                    double S1Result1 = s1.Items[index].Value;
                    if (index >= s3.Items.Count)
                    {
                        return;
                    }
                    double S3Result3 = s3.Items[index].Value;

                    double S4Result4 = 0;
                    if (s4 != null)
                    {
                        if (index >= s4.Items.Count)
                        {
                            return;
                        }
                        S4Result4 = s4.Items[index].Value;
                    }
                    // Same model attachment as in the series 0 branch, so the tracker is shown for
                    // result2 on the rise plot.
                    result2.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RisePremiumPlotView.ShowTracker(result2);
                        RisePremiumPlotView.ActualModel.RaiseTrackerChanged(result2);

                        text55.Text = CategoryAxisResult;
                        //设置line series1
                        if (S1Result1 == 0)
                        {
                            text51.Text = "--";
                        }
                        else
                        {
                            text51.Text = S1Result1.ToString("0.0000");
                        }
                        if (result2.DataPoint.Y == 0)
                        {
                            text61.Text = "--";
                        }
                        else
                        {
                            text61.Text = result2.DataPoint.Y.ToString("0.0000");
                        }

                        if (S3Result3 == 0)
                        {
                            text71.Text = "--";
                        }
                        else
                        {
                            text71.Text = S3Result3.ToString("0.0000");
                        }
                        if (S4Result4 == 0)
                        {
                            text81.Text = "--";
                        }
                        else
                        {
                            text81.Text = S4Result4.ToString("0.0000");
                        }
                    }));
                }
                catch (Exception ex)
                {
                }

            }
            else if (result3 != null)
            {
                // Reached when series 0 and 1 had no hit. Series 2 is the hovered series: its Y
                // goes to text71, while series 0, 1 and 3 come from their items at the hit's
                // index.
                try
                {
                    OxyPlot.Series.ColumnSeries s1 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[0];
                    OxyPlot.Series.ColumnSeries s2 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[1];
                    OxyPlot.Series.ColumnSeries s4 = null;
                    if (riseAndDownChartViewModel.barModel.Series.Count > 3)
                    {
                        s4 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[3];
                    }
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[2];

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.barModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result3.DataPoint.X;
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];

                    // Series 0 and 1 must both contain the index; otherwise the handler returns
                    // and the previous readout stays.
                    if (index >= s1.Items.Count)
                    {
                        return;
                    }
                    double S1Result1 = s1.Items[index].Value;

                    if (index >= s2.Items.Count)
                    {
                        return;
                    }
                    double S2Result2 = s2.Items[index].Value;
                    double S4Result4 = 0;
                    if (s4 != null)
                    {
                        if (index >= s4.Items.Count)
                        {
                            return;
                        }
                        S4Result4 = s4.Items[index].Value;
                    }
                    // The queued update below writes the category label last, after the four value
                    // slots; all five writes run in the same dispatcher call.
                    result3.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RisePremiumPlotView.ShowTracker(result3);
                        RisePremiumPlotView.ActualModel.RaiseTrackerChanged(result3);

                        //设置line series1
                        if (S1Result1 == 0)
                        {
                            text51.Text = "--";
                        }
                        else
                        {
                            text51.Text = S1Result1.ToString("0.0000");
                        }
                        if (S2Result2 == 0)
                        {
                            text61.Text = "--";
                        }
                        else
                        {
                            text61.Text = S2Result2.ToString("0.0000");
                        }
                        if (result3.DataPoint.Y == 0)
                        {
                            text71.Text = "--";
                        }
                        else
                        {
                            text71.Text = result3.DataPoint.Y.ToString("0.0000");
                        }
                        if (S4Result4 == 0)
                        {
                            text81.Text = "--";
                        }
                        else
                        {
                            text81.Text = S4Result4.ToString("0.0000");
                        }
                        text55.Text = CategoryAxisResult;
                    }));
                }
                catch (Exception ex)
                {
                }

            }
            else if (result4 != null)
            {
                // Reached only when a fourth series exists and series 0 to 2 had no hit. Series 3
                // supplies the index and the text81 value, and series 0 to 2 are read from their
                // items.
                try
                {
                    OxyPlot.Series.ColumnSeries s1 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[0];
                    OxyPlot.Series.ColumnSeries s2 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[1];
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.barModel.Series[2];

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.barModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result4.DataPoint.X;
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];

                    // All three lower series must reach the index; the first one that falls short
                    // ends the handler without an update.
                    if (index >= s1.Items.Count)
                    {
                        return;
                    }
                    double S1Result1 = s1.Items[index].Value;

                    if (index >= s2.Items.Count)
                    {
                        return;
                    }
                    double S2Result2 = s2.Items[index].Value;

                    if (index >= s3.Items.Count)
                    {
                        return;
                    }
                    double S3Result3 = s3.Items[index].Value;

                    result4.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        RisePremiumPlotView.ShowTracker(result4);
                        RisePremiumPlotView.ActualModel.RaiseTrackerChanged(result4);

                        //设置line series1
                        if (S1Result1 == 0)
                        {
                            text51.Text = "--";
                        }
                        else
                        {
                            text51.Text = S1Result1.ToString("0.0000");
                        }
                        if (S2Result2 == 0)
                        {
                            text61.Text = "--";
                        }
                        else
                        {
                            text61.Text = S2Result2.ToString("0.0000");
                        }
                        if (S3Result3 == 0)
                        {
                            text71.Text = "--";
                        }
                        else
                        {
                            text71.Text = S3Result3.ToString("0.0000");
                        }
                        if (result4.DataPoint.Y == 0)
                        {
                            text81.Text = "--";
                        }
                        else
                        {
                            text81.Text = result4.DataPoint.Y.ToString("0.0000");
                        }
                        text55.Text = CategoryAxisResult;
                    }));
                }
                catch (Exception ex)
                {
                }

            }
        }

        /// <summary>
        /// Hides the rise tracker, reopens the shared refresh gate and restores the rise text
        /// blocks from the view model's current values, with the same formats RefreshData uses. It
        /// also sets the four rise title elements visible. Only rise-side controls are touched
        /// here.
        /// </summary>
        private void RisePremiumPlotView_MouseLeave(object sender, MouseEventArgs e)
        {
            RisePremiumPlotView.HideTracker();
            this.allowRefreashRiseAndDown = true;

            //还原
            text51.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueFirst.ToString("0.0000");
            text61.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueSecond.ToString("0.0000");
            text71.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueThird.ToString("0.0000");
            text81.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.ValueFour.ToString("0.0000");
            text55.Text = riseAndDownChartViewModel.StackPanelDataValueModelRise.FlatValue.ToString("0.000");
            TitleFirst.Visibility = Visibility.Visible;
            TitleSecond.Visibility = Visibility.Visible;
            TitleThird.Visibility = Visibility.Visible;
            TitleFour.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Down-chart counterpart of the rise handler. It uses downBarModel, DownPremiumPlotView
        /// and the Downtext blocks, and shares the refresh gate and the event counter with the rise
        /// chart.
        /// </summary>
        private void DownPremiumPlotView_MouseMove(object sender, MouseEventArgs e)
        {
            this.allowRefreashRiseAndDown = false;
            // Same preconditions as on the rise side: an empty down model ends the handler, and
            // once any series exists, series 1 and 2 are indexed without a count check.
            if (riseAndDownChartViewModel.downBarModel.Series.Count <= 0)
            {
                return;
            }

            if (++MouseMoveNum % 2 != 0)
            {
                return;
            }

            // Position relative to DownPremiumPlotView, which the down model's plot area and
            // nearest-point search use.
            oxyMouseEventArgs = e.ToMouseEventArgs(DownPremiumPlotView);
            var model = this.DownPremiumPlotView.ActualModel;
            if (model != null)
            {
                var plotArea = model.PlotArea;
                if (!plotArea.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }
            }
            else
            {
                return;
            }
            // Here series 0 to 2 are queried with the interpolate argument false, and series 3
            // further down passes true.
            var result = riseAndDownChartViewModel.downBarModel.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, false);
            var result2 = riseAndDownChartViewModel.downBarModel.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, false);
            var result3 = riseAndDownChartViewModel.downBarModel.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, false);
            TrackerHitResult result4 = null;
            if (riseAndDownChartViewModel.downBarModel.Series.Count > 3)
            {
                result4 = riseAndDownChartViewModel.downBarModel.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, true);
            }
            // Same priority rule: the first series in order 0 to 3 with a hit supplies the
            // category index and the tracker.
            if (result != null)
            {
                try
                {
                    OxyPlot.Series.ColumnSeries s2 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[1];
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[2];
                    OxyPlot.Series.ColumnSeries s4 = null;
                    if (riseAndDownChartViewModel.downBarModel.Series.Count > 3)
                    {
                        s4 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[3];
                    }

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.downBarModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result.DataPoint.X;
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];

                    if (index >= s2.Items.Count)
                    {
                        return;
                    }
                    double S2Result2 = s2.Items[index].Value;

                    if (index >= s3.Items.Count)
                    {
                        return;
                    }
                    double S3Result3 = s3.Items[index].Value;

                    double S4Result4 = 0;
                    if (s4 != null)
                    {
                        if (index >= s4.Items.Count)
                        {
                            return;
                        }
                        S4Result4 = s4.Items[index].Value;
                    }

                    // Attaches the down chart's actual model to the hit before it is shown.
                    result.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DownPremiumPlotView.ShowTracker(result);
                        DownPremiumPlotView.ActualModel.RaiseTrackerChanged(result);
                        // The category label replaces the down flat value. Series 0 to 3 map to
                        // Downtext51, Downtext61, Downtext71 and Downtext81, and zeros show as
                        // "--".
                        Downtext55.Text = CategoryAxisResult;
                        if (result.DataPoint.Y == 0)
                        {
                            Downtext51.Text = "--";
                        }
                        else
                        {
                            Downtext51.Text = result.DataPoint.Y.ToString("0.0000");
                        }
                        if (S2Result2 == 0)
                        {
                            Downtext61.Text = "--";
                        }
                        else
                        {
                            Downtext61.Text = S2Result2.ToString("0.0000");
                        }

                        if (S3Result3 == 0)
                        {
                            Downtext71.Text = "--";
                        }
                        else
                        {
                            Downtext71.Text = S3Result3.ToString("0.0000");
                        }
                        if (S4Result4 == 0)
                        {
                            Downtext81.Text = "--";
                        }
                        else
                        {
                            Downtext81.Text = S4Result4.ToString("0.0000");
                        }
                    }));
                }
                catch (Exception ex)
                {
                }

            }
            else if (result2 != null)
            {
                // Series 1 is the hovered series on the down chart: its Y goes to Downtext61, and
                // series 0, 2 and 3 come from their items at the hit's index.
                try
                {
                    OxyPlot.Series.ColumnSeries s1 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[0];
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[2];
                    OxyPlot.Series.ColumnSeries s4 = null;
                    if (riseAndDownChartViewModel.downBarModel.Series.Count > 3)
                    {
                        s4 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[3];
                    }

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.downBarModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result2.DataPoint.X;
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];
                    // Each check stops the handler quietly when a series is shorter than the
                    // hovered category index.
                    if (index >= s1.Items.Count)
                    {
                        return;
                    }
                    double S1Result1 = s1.Items[index].Value;
                    if (index >= s3.Items.Count)
                    {
                        return;
                    }
                    double S3Result3 = s3.Items[index].Value;

                    double S4Result4 = 0;
                    if (s4 != null)
                    {
                        if (index >= s4.Items.Count)
                        {
                            return;
                        }
                        S4Result4 = s4.Items[index].Value;
                    }

                    result2.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DownPremiumPlotView.ShowTracker(result2);
                        DownPremiumPlotView.ActualModel.RaiseTrackerChanged(result2);
                        Downtext55.Text = CategoryAxisResult;
                        if (S1Result1 == 0)
                        {
                            Downtext51.Text = "--";
                        }
                        else
                        {
                            Downtext51.Text = S1Result1.ToString("0.0000");
                        }
                        if (result2.DataPoint.Y == 0)
                        {
                            Downtext61.Text = "--";
                        }
                        else
                        {
                            Downtext61.Text = result2.DataPoint.Y.ToString("0.0000");
                        }

                        if (S3Result3 == 0)
                        {
                            Downtext71.Text = "--";
                        }
                        else
                        {
                            Downtext71.Text = S3Result3.ToString("0.0000");
                        }
                        if (S4Result4 == 0)
                        {
                            Downtext81.Text = "--";
                        }
                        else
                        {
                            Downtext81.Text = S4Result4.ToString("0.0000");
                        }
                    }));
                }
                catch (Exception ex)
                {
                }

            }
            else if (result3 != null)
            {
                // Series 2 is the hovered series on the down chart: its Y goes to Downtext71, and
                // the category label is written after the four value slots.
                try
                {
                    OxyPlot.Series.ColumnSeries s1 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[0];
                    OxyPlot.Series.ColumnSeries s2 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[1];
                    OxyPlot.Series.ColumnSeries s4 = null;
                    if (riseAndDownChartViewModel.downBarModel.Series.Count > 3)
                    {
                        s4 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[3];
                    }

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.downBarModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result3.DataPoint.X;
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];

                    // Series 0 and 1, and series 3 if present, must all reach the index before
                    // anything is queued.
                    if (index >= s1.Items.Count)
                    {
                        return;
                    }
                    double S1Result1 = s1.Items[index].Value;

                    if (index >= s2.Items.Count)
                    {
                        return;
                    }
                    double S2Result2 = s2.Items[index].Value;
                    double S4Result4 = 0;
                    if (s4 != null)
                    {
                        if (index >= s4.Items.Count)
                        {
                            return;
                        }
                        S4Result4 = s4.Items[index].Value;
                    }
                    result3.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DownPremiumPlotView.ShowTracker(result3);
                        DownPremiumPlotView.ActualModel.RaiseTrackerChanged(result3);

                        //设置line series1
                        if (S1Result1 == 0)
                        {
                            Downtext51.Text = "--";
                        }
                        else
                        {
                            Downtext51.Text = S1Result1.ToString("0.0000");
                        }
                        if (S2Result2 == 0)
                        {
                            Downtext61.Text = "--";
                        }
                        else
                        {
                            Downtext61.Text = S2Result2.ToString("0.0000");
                        }
                        if (result3.DataPoint.Y == 0)
                        {
                            Downtext71.Text = "--";
                        }
                        else
                        {
                            Downtext71.Text = result3.DataPoint.Y.ToString("0.0000");
                        }
                        if (S4Result4 == 0)
                        {
                            Downtext81.Text = "--";
                        }
                        else
                        {
                            Downtext81.Text = S4Result4.ToString("0.0000");
                        }
                        Downtext55.Text = CategoryAxisResult;
                    }));
                }
                catch (Exception ex)
                {
                }

            }
            else if (result4 != null)
            {
                // Reached only when a fourth down series exists and series 0 to 2 had no hit;
                // series 3 supplies the index and the Downtext81 value.
                try
                {
                    OxyPlot.Series.ColumnSeries s1 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[0];
                    OxyPlot.Series.ColumnSeries s2 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[1];
                    OxyPlot.Series.ColumnSeries s3 = (OxyPlot.Series.ColumnSeries)riseAndDownChartViewModel.downBarModel.Series[2];

                    OxyPlot.Axes.CategoryAxis s1Axis = (OxyPlot.Axes.CategoryAxis)riseAndDownChartViewModel.downBarModel.Axes[0];
                    //获取当前数据的行 作为一列数据查询
                    int index = (int)result4.DataPoint.X;
                    if (index >= s1Axis.Labels.Count)
                    {
                        return;
                    }
                    string CategoryAxisResult = s1Axis.Labels[index];

                    // The three lower series are checked in order, and the first that is too short
                    // ends the handler.
                    if (index >= s1.Items.Count)
                    {
                        return;
                    }
                    double S1Result1 = s1.Items[index].Value;

                    if (index >= s2.Items.Count)
                    {
                        return;
                    }
                    double S2Result2 = s2.Items[index].Value;

                    if (index >= s3.Items.Count)
                    {
                        return;
                    }
                    double S3Result3 = s3.Items[index].Value;

                    result4.PlotModel = model;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        DownPremiumPlotView.ShowTracker(result4);
                        DownPremiumPlotView.ActualModel.RaiseTrackerChanged(result4);

                        //设置line series1
                        if (S1Result1 == 0)
                        {
                            Downtext51.Text = "--";
                        }
                        else
                        {
                            Downtext51.Text = S1Result1.ToString("0.0000");
                        }
                        if (S2Result2 == 0)
                        {
                            Downtext61.Text = "--";
                        }
                        else
                        {
                            Downtext61.Text = S2Result2.ToString("0.0000");
                        }
                        if (S3Result3 == 0)
                        {
                            Downtext71.Text = "--";
                        }
                        else
                        {
                            Downtext71.Text = S3Result3.ToString("0.0000");
                        }
                        if (result4.DataPoint.Y == 0)
                        {
                            Downtext81.Text = "--";
                        }
                        else
                        {
                            Downtext81.Text = result4.DataPoint.Y.ToString("0.0000");
                        }
                        Downtext55.Text = CategoryAxisResult;
                    }));
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Hides the down tracker, reopens the shared gate, restores the Downtext blocks from the
        /// view model's down panel values and sets the four right-hand title elements visible.
        /// Rise-side controls are untouched.
        /// </summary>
        private void DownPremiumPlotView_MouseLeave(object sender, MouseEventArgs e)
        {
            DownPremiumPlotView.HideTracker();
            this.allowRefreashRiseAndDown = true;
            Downtext81.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueFour.ToString("0.0000");
            Downtext51.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueFirst.ToString("0.0000");
            Downtext61.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueSecond.ToString("0.0000");
            Downtext71.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.ValueThird.ToString("0.0000");
            Downtext55.Text = riseAndDownChartViewModel.StackPanelDataValueModelDown.FlatValue.ToString("0.000");
            TitleFirstRight.Visibility = Visibility.Visible;
            TitleSecondRight.Visibility = Visibility.Visible;
            TitleThirdRight.Visibility = Visibility.Visible;
            TitleFourRight.Visibility = Visibility.Visible;
        }

        #region tab组件切换事件
        /// <summary>
        /// Shows the second plot and hides the first. Hidden keeps each plot's layout space, unlike
        /// Collapsed, so switching tabs does not resize the surrounding layout.
        /// </summary>
        private void TabItem2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.plotOne.Visibility = Visibility.Hidden;
            this.plotTwo.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reverse of the second-tab handler: the first plot becomes visible and the second is
        /// hidden.
        /// </summary>
        private void TabItem1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.plotOne.Visibility = Visibility.Visible;
            this.plotTwo.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// On close, it publishes a dictionary holding 0 under "riseAndDown" through
        /// UcfContext.EventAggregator, with "RiseAndDownChartViewModel" as the source name and
        /// "VolatilityChart" as the only target. It then passes the same name to TradeUtility's
        /// T2Uint and stops the view model's dispatcher timer, so that timer no longer ticks after
        /// the window is gone.
        /// </summary>
        private void HsWindow_Closed(object sender, EventArgs e)
        {
            Dictionary<string, int> openWinDic = new Dictionary<string, int>();
            openWinDic.Add("riseAndDown", 0);
            UcfContext.EventAggregator.Publish(openWinDic, true, "RiseAndDownChartViewModel", new string[] { "VolatilityChart" });
            TradeUtility.getInstance().T2Uint("RiseAndDownChartViewModel");
            riseAndDownChartViewModel.dispatcherTimer.Stop();
        }
        #endregion

        /// <summary>
        /// A resize changes the parents' ActualWidth, so the panel margins are recomputed. The call
        /// is queued, so it runs after this event handler returns.
        /// </summary>
        private void HsWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RefreshData(0);
        }

        /// <summary>
        /// A minimize, maximize or restore can change the layout width too, so the panels are
        /// repositioned the same way as on a resize.
        /// </summary>
        private void HsWindow_StateChanged(object sender, EventArgs e)
        {
            RefreshData(0);
        }
    }
}
