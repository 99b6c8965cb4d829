/*
 * Code-behind for a WPF plugin that draws a volatility cone with OxyPlot and reads out five series
 * values at the mouse position. The constructor creates a view model as the DataContext, which
 * holds the plot model, the selected option model and a dispatcherTimer. When the mouse moves
 * within the plot area, the handler finds the nearest point in series 0 to 4, shows the tracker
 * for series 0 and writes each series' Y value into its own text block. Leaving the chart resets
 * those values. Closing the window calls T2Uint and stops the timer, and changing orderNum reloads
 * the chart for the selected stock code.
 */
using HSUCF.WPF.Core;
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
    /// Interaction logic for VolatilityCone.xaml
    /// </summary>
    public partial class VolatilityCone : PluginBase
    {
        private VolatilityConeViewModel volatilityConeViewModel;

        public VolatilityCone()
        {
            this.InitializeComponent();

            volatilityConeViewModel = new VolatilityConeViewModel();
            this.DataContext = volatilityConeViewModel;
        }

        OxyPlot.OxyMouseEventArgs oxyMouseEventArgs = new OxyPlot.OxyMouseEventArgs();
        /// <summary>
        /// Starting at 1 with the increment before the parity test means the first move is handled,
        /// the next skipped, and so on.
        /// </summary>
        int MouseMoveNum = 1;
        private void LiveChartPlotViewAll_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (volatilityConeViewModel.PayOffChartAll.Series.Count <= 0)
            {
                return;
            }

            MouseMoveNum += 1;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotViewAll);
                OxyPlot.OxyRect oxyRect = LiveChartPlotViewAll.ActualModel.PlotArea;
                // Positions over the axes or margins are ignored, and the previous read-outs stay.
                if (!(oxyRect.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y)))
                {
                    return;
                }

                try
                {
                    //min
                    var HitResult0 = volatilityConeViewModel.PayOffChartAll.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, false);
                    // Only series 0 drives the tracker; the other four series just update their
                    // text blocks. Each series is hit-tested separately with interpolation off, so
                    // each value is that series' own nearest data point, not necessarily at the
                    // same X.
                    if (HitResult0 != null)
                    {

                        Application.Current.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       LiveChartPlotViewAll.ShowTracker(HitResult0);
                                       LiveChartPlotViewAll.ActualModel.RaiseTrackerChanged(HitResult0);

                                       // Format "0.0000" rounds to four decimals, so 0.23456 shows
                                       // as 0.2346.
                                       minText.Text = (HitResult0.DataPoint.Y).ToString("0.0000");
                                   }
                        ));


                    }

                    //Max
                    var HitResult1 = volatilityConeViewModel.PayOffChartAll.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, false);
                    if (HitResult1 != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(
                                    new Action(() =>
                                    {
                                        maxText.Text = (HitResult1.DataPoint.Y).ToString("0.0000");
                                    }
                         ));


                    }

                    // Series 2 to 4 feed oneText, twoText and thirdText in that order. The code
                    // needs at least five series. With fewer, the indexer throws partway, the
                    // updates already queued still run, and the remaining texts keep their old
                    // values because the catch swallows the exception.
                    var HitResult2 = volatilityConeViewModel.PayOffChartAll.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, false);
                    if (HitResult2 != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       oneText.Text = (HitResult2.DataPoint.Y).ToString("0.0000");
                                   }
                        ));


                    }

                    var HitResult3 = volatilityConeViewModel.PayOffChartAll.Series[3].GetNearestPoint(oxyMouseEventArgs.Position, false);
                    if (HitResult3 != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       twoText.Text = (HitResult3.DataPoint.Y).ToString("0.0000");
                                   }
                        ));


                    }

                    var HitResult4 = volatilityConeViewModel.PayOffChartAll.Series[4].GetNearestPoint(oxyMouseEventArgs.Position, false);
                    if (HitResult4 != null)
                    {
                        Application.Current.Dispatcher.BeginInvoke(
                                   new Action(() =>
                                   {
                                       thirdText.Text = (HitResult4.DataPoint.Y).ToString("0.0000");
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
        /// Hides the tracker and resets all five read-outs to a zero in the same four-decimal
        /// format used for live values.
        /// </summary>
        private void LiveChartPlotViewAll_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            LiveChartPlotViewAll.HideTracker();
            minText.Text = "0.0000";
            maxText.Text = "0.0000";
            oneText.Text = "0.0000";
            twoText.Text = "0.0000";
            thirdText.Text = "0.0000";
        }


        /// <summary>
        /// Calls T2Uint with the key "volatilityConeViewModel" and stops the view model's
        /// dispatcherTimer. A running DispatcherTimer keeps firing after the window closes unless
        /// it is stopped.
        /// </summary>
        private void HsWindow_Closed(object sender, EventArgs e)
        {

            TradeUtility.getInstance().T2Uint("volatilityConeViewModel");
            volatilityConeViewModel.dispatcherTimer.Stop();
        }

        /// <summary>
        /// Each orderNum change reloads at once, with no time throttle, and passes the selected
        /// option's StockCode. Nothing happens while no option is selected.
        /// </summary>
        private void orderNum_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {

            if (volatilityConeViewModel.SelectedOptionModel != null)
            {
                volatilityConeViewModel.TimeInitDataGridTAll(volatilityConeViewModel.SelectedOptionModel.StockCode);
            }
        }
    }
}
