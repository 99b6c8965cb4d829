/*
 * Code-behind for a WPF plugin that charts a stock yield distribution with OxyPlot and shows
 * details of the point under the mouse. A view model created in the constructor serves as the
 * DataContext and holds the plot model, the selected option model and the DateType and
 * DateDataType settings. Radio buttons and the numeric up-down write those settings and rerun
 * TimeInitDataGridTAll on the selected option model, enabling or disabling the buttons that fit
 * the new choice. Mouse movement over the plot area snaps the tracker to the nearest point of the
 * second series and looks up that point's X in indexDateDic to fill three text blocks.
 */
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using OxyPlot.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonDataInterfaceCenter;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// Interaction logic for StockYieldDistribution.xaml
    /// </summary>
    public partial class StockYieldDistribution : PluginBase
    {
        private StockYieldDistributionViewModel stockYieldDistributionViewModel;

        public StockYieldDistribution()
        {
            this.InitializeComponent();

            stockYieldDistributionViewModel = new StockYieldDistributionViewModel();
            this.DataContext = stockYieldDistributionViewModel;

          
        }

        /// <summary>
        /// Replaced with a converted copy of each handled WPF mouse event.
        /// </summary>
        OxyPlot.OxyMouseEventArgs oxyMouseEventArgs = new OxyPlot.OxyMouseEventArgs();


        /// <summary>
        /// Starts at 1 and is incremented before the parity test, so the first move (2) is handled
        /// and then every second one. For example, moves 1, 2, 3, 4 give 2, 3, 4, 5, and moves 1
        /// and 3 are handled, which halves the hit-testing work.
        /// </summary>
        int MouseMoveNum = 1;
        private void LiveChartPlotViewAll_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Nothing to track until the view model has added series.
            if (stockYieldDistributionViewModel.PayOffChartAll.Series.Count <= 0)
            {
                return;
            }

            MouseMoveNum += 1;
            if (MouseMoveNum % 2 == 0)
            {

                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotViewAll);
                OxyPlot.PlotModel plotModel = LiveChartPlotViewAll.ActualModel;
                OxyPlot.OxyRect oxyRect = LiveChartPlotViewAll.ActualModel.PlotArea;
                // Positions over the axes or margins are ignored, and the tracker stays where it
                // was.
                if (!(oxyRect.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y)))
                {
                    return;
                }
                try
                {
                    // Interpolate is false, so the hit snaps to a real data point and its X equals
                    // a stored value exactly. That is what lets the double-keyed indexDateDic
                    // lookup below match. Series[1] needs at least two series; with only one, the
                    // indexer throws and the catch turns the move into a no-op.
                    var HitResult = stockYieldDistributionViewModel.PayOffChartAll.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, false);
                    if (HitResult != null)
                    {
                        // Attaches the plot model to the hit result before ShowTracker and
                        // RaiseTrackerChanged receive it.
                        HitResult.PlotModel = plotModel;
                        // The handler already runs on the UI thread, so BeginInvoke only queues
                        // the tracker and text updates to run after the handler returns.
                        Application.Current.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       

                                       LiveChartPlotViewAll.ShowTracker(HitResult);
                                       LiveChartPlotViewAll.ActualModel.RaiseTrackerChanged(HitResult);
                                       // A point whose X has no entry leaves the previous texts in
                                       // place.
                                       if (stockYieldDistributionViewModel.indexDateDic.ContainsKey(HitResult.DataPoint.X))
                                       {
                                           text31All.Text = stockYieldDistributionViewModel.indexDateDic[HitResult.DataPoint.X].Name;
                                           text41All.Text = (stockYieldDistributionViewModel.indexDateDic[HitResult.DataPoint.X].Num).ToString();
                                           text51All.Text = (stockYieldDistributionViewModel.indexDateDic[HitResult.DataPoint.X].Rate).ToString();
                                       }
                                   }
                        ));

                    }
                }
                catch (Exception ex)
                {

                }
            }
        }

        /// <summary>
        /// Resets the name and count read-outs to "--" and hides the tracker when the pointer
        /// leaves the chart.
        /// </summary>
        private void LiveChartPlotViewAll_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            text31All.Text = "--";
            text41All.Text = "--";
            LiveChartPlotViewAll.HideTracker();
        }

        /// <summary>
        /// DateType codes 0 and 1 keep the minute button enabled, while codes 2 to 5 in the
        /// handlers below disable it.
        /// </summary>
        private void HsRadioButtonAll_Click(object sender, RoutedEventArgs e)
        {

            stockYieldDistributionViewModel.DateType = 0;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
               minitueButton.IsEnabled = true;
        }

        private void HsRadioButton1_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateType = 1;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            minitueButton.IsEnabled = true;
        }

        private void HsRadioButton2_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateType = 2;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            minitueButton.IsEnabled = false;
        }

        private void HsRadioButton3_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateType = 3;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            minitueButton.IsEnabled = false;
        }

        private void HsRadioButton4_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateType = 4;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            minitueButton.IsEnabled = false;
        }

        private void HsRadioButton5_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateType = 5;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            minitueButton.IsEnabled = false;
        }

        /// <summary>
        /// DateDataType 0 disables range buttons 2 to 5, leaving only All and button 1; the sibling
        /// handler with DateDataType 1 re-enables them. In both handlers the reload runs before the
        /// buttons change.
        /// </summary>
        private void TimeStockYieldDistribution1_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateDataType = 0;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            HsRadioButton2.IsEnabled = false;
            HsRadioButton3.IsEnabled = false;
            HsRadioButton4.IsEnabled = false;
            HsRadioButton5.IsEnabled = false;
        }

        private void TimeStockYieldDistribution2_Click(object sender, RoutedEventArgs e)
        {
            stockYieldDistributionViewModel.DateDataType = 1;
            stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            HsRadioButton2.IsEnabled = true;
            HsRadioButton3.IsEnabled = true;
            HsRadioButton4.IsEnabled = true;
            HsRadioButton5.IsEnabled = true;
        }

        /// <summary>
        /// Minimum gap of 500 ms between reloads triggered by the numeric up-down.
        /// </summary>
        TimeSpan _refreshTimeSpan = new TimeSpan(0,0,0,0,500);
        /// <summary>
        /// Set at construction, so changes within the first 500 ms after the control is created do
        /// not reload.
        /// </summary>
        DateTime _preRefreshTimer = DateTime.Now;

        /// <summary>
        /// Reloads only when strictly more than 500 ms have passed since the last accepted change;
        /// skipped changes are not queued. For example, after an accepted change at 0 ms, a change
        /// at 300 ms is skipped, and one at 700 ms reloads and becomes the new reference.
        /// </summary>
        private void HsNumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            if ((DateTime.Now - _preRefreshTimer) > _refreshTimeSpan)
            {
                // The reference time moves even when no option model is selected, so such a change
                // still starts a new 500 ms wait.
                _preRefreshTimer = DateTime.Now;

                if (stockYieldDistributionViewModel.SelectedOptionModel != null)
                {
                    stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
                }
            }
        }

        /// <summary>
        /// Public refresh entry that reloads the chart for the current option model and does
        /// nothing while none is selected.
        /// </summary>
        public void flushOxyPlot()
        {
            if (stockYieldDistributionViewModel.SelectedOptionModel != null)
            {
                stockYieldDistributionViewModel.TimeInitDataGridTAll(stockYieldDistributionViewModel.SelectedOptionModel);
            }
        }

    }
}
