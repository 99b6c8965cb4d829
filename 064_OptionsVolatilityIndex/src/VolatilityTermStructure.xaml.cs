/*
 * Code-behind for a volatility term-structure view bound to a VolatilityTermStructureViewModel,
 * which reports updates through the RefreshData callback. A smile refresh writes the flat, call
 * and put values into three text blocks, but only while the pointer is off the chart. Moving over
 * the plot area instead shows the tracker and writes the Y values of the nearest series points.
 * Leaving the chart re-enables refreshes and repaints the smile values immediately. Radio buttons
 * set the view model's callPutType and reload its data, and closing the window stops the view
 * model's timer.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using OxyPlot;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using Microsoft.Win32;
using OptionsCommonLibs;
using OptionsCommonLibs.Model;
using OxyPlot.Wpf;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// VolatilityTermStructure.xaml 的交互逻辑
    /// </summary>
    public partial class VolatilityTermStructure : PluginBase
    {
        /// <summary>
        /// Created in the constructor and used as DataContext; every handler reads and writes this
        /// one instance.
        /// </summary>
        VolatilityTermStructureViewModel volatilityTermStructureViewModel;
        /// <summary>
        /// Cleared by MouseMove and set again by MouseLeave; while false, smile refreshes do not
        /// overwrite the tracker readings in the text blocks.
        /// </summary>
        bool allowRefreashSmile = true;
        /// <summary>
        /// Holds the last converted pointer position and is replaced on each handled move.
        /// </summary>
        OxyMouseEventArgs oxyMouseEventArgs = new OxyMouseEventArgs();
        /// <summary>
        /// Only even counts are processed, so every second move is handled: the first move takes 1
        /// to 2 and is handled, the next takes it to 3 and is skipped.
        /// </summary>
        int MouseMoveNum = 1;

        public VolatilityTermStructure()
        {
            InitializeComponent();
            volatilityTermStructureViewModel = new VolatilityTermStructureViewModel();
            DataContext = volatilityTermStructureViewModel;

            // The view model may call this from any thread, so RefreshData marshals its UI work
            // onto the dispatcher.
            volatilityTermStructureViewModel.RefreshData = RefreshData;
        }

        /// <summary>
        /// Queues the UI update on the dispatcher, so allowRefreashSmile is read when the action
        /// runs, not when it is queued. Types other than SmileAllInitRealData are ignored. The flat
        /// value is shown with three decimals and call/put with four.
        /// </summary>
        private void RefreshData(int type)
        {
            var action = new Action(() =>
            {
                if (type == (int)TabType.SmileAllInitRealData && allowRefreashSmile)
                {
                    text1All.Text = volatilityTermStructureViewModel.SmileDataValueModelFlat.FlatValue.ToString("0.000");
                    text31All.Text = volatilityTermStructureViewModel.SmileDataValueModelFlat.FlatValueCall.ToString("0.0000");
                    text41All.Text = volatilityTermStructureViewModel.SmileDataValueModelFlat.FlatValuePut.ToString("0.0000");
                }
            });
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        private void LiveChartPlotViewAll_MouseMove(object sender, MouseEventArgs e)
        {
            // Set before the series check, so even an empty chart suppresses smile refreshes until
            // the pointer leaves.
            allowRefreashSmile = false;

            if (volatilityTermStructureViewModel.PayOffChartAll.Series.Count <= 0)
            {
                return;
            }

            MouseMoveNum = MouseMoveNum + 1;
            if (MouseMoveNum % 2 == 0)
            {
                oxyMouseEventArgs = e.ToMouseEventArgs(LiveChartPlotViewAll);
                var plotModel = LiveChartPlotViewAll.ActualModel;
                OxyRect vrect = plotModel.PlotArea;
                // Moves over axes or margins outside the plot area show no tracker.
                if (!vrect.Contains(oxyMouseEventArgs.Position.X, oxyMouseEventArgs.Position.Y))
                {
                    return;
                }

                try
                {
                    // For a single side, series 0 holds the selected curve; callPutType 1 writes
                    // the call text and any other nonzero value writes the put text.
                    if (volatilityTermStructureViewModel.callPutType != 0)
                    {
                        // Passing false returns the nearest actual data point rather than an
                        // interpolated one.
                        var result = volatilityTermStructureViewModel.PayOffChartAll.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        if (result != null)
                        {
                            // Attaches the live model to the hit before the dispatcher action
                            // shows the tracker with it.
                            result.PlotModel = plotModel;
                            var action = new Action(() =>
                            {
                                // 更新查看区
                                LiveChartPlotViewAll.ShowTracker(result);
                                LiveChartPlotViewAll.ActualModel.RaiseTrackerChanged(result);

                                if (volatilityTermStructureViewModel.callPutType == 1)
                                {
                                    text31All.Text = result.DataPoint.Y.ToString("0.0000");
                                }
                                else
                                {
                                    text41All.Text = result.DataPoint.Y.ToString("0.0000");
                                }
                            });
                            Application.Current.Dispatcher.BeginInvoke(action);
                        }
                    }
                    else
                    {
                        // With both sides shown, series 0 is read as the call curve.
                        var resultCall = volatilityTermStructureViewModel.PayOffChartAll.Series[0].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        if (resultCall != null)
                        {
                            resultCall.PlotModel = plotModel;
                            var action = new Action(() =>
                            {
                                // 更新查看区
                                LiveChartPlotViewAll.ShowTracker(resultCall);
                                LiveChartPlotViewAll.ActualModel.RaiseTrackerChanged(resultCall);
                                text31All.Text = resultCall.DataPoint.Y.ToString("0.0000");
                            });
                            Application.Current.Dispatcher.BeginInvoke(action);
                        }

                        TrackerHitResult resultPut = null;
                        // The put curve sits at index 2 when there are more than two series,
                        // otherwise at index 1; for example, three series read Series[2] and two
                        // read Series[1].
                        if (volatilityTermStructureViewModel.PayOffChartAll.Series.Count > 2)
                        {
                            resultPut = volatilityTermStructureViewModel.PayOffChartAll.Series[2].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        }
                        else
                        {
                            resultPut = volatilityTermStructureViewModel.PayOffChartAll.Series[1].GetNearestPoint(oxyMouseEventArgs.Position, false);
                        }
                        if (resultPut != null)
                        {
                            resultPut.PlotModel = plotModel;
                            // Queued after the call action, so the tracker ends on the put point
                            // while both text values are updated.
                            var action = new Action(() =>
                            {
                                // 更新查看区
                                LiveChartPlotViewAll.ShowTracker(resultPut);
                                LiveChartPlotViewAll.ActualModel.RaiseTrackerChanged(resultPut);
                                text41All.Text = resultPut.DataPoint.Y.ToString("0.0000");
                            });
                            Application.Current.Dispatcher.BeginInvoke(action);
                        }
                    }
                }
                catch (Exception)
                {
                }

            }
        }

        private void LiveChartPlotViewAll_MouseLeave(object sender, MouseEventArgs e)
        {
            // The flag is reset before the refresh call so that the immediate refresh writes the
            // smile values back over the tracker readings.
            allowRefreashSmile = true;
            LiveChartPlotViewAll.HideTracker();
            RefreshData((int)TabType.SmileAllInitRealData);
        }

        /// <summary>
        /// Shows both value labels; the reload is queued and needs SelectedOptionModel to be set
        /// when it runs.
        /// </summary>
        private void HsRadioButtonAll_Click(object sender, RoutedEventArgs e)
        {
            callText.Visibility = Visibility.Visible;
            putText.Visibility = Visibility.Visible;

            var action = new Action(() =>
            {
                volatilityTermStructureViewModel.callPutType = 0;
                volatilityTermStructureViewModel.TimeInitDataGridTAll(volatilityTermStructureViewModel.SelectedOptionModel.OptionSimpleName);
            });
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Put-only mode: hides the call label and reloads with callPutType 2.
        /// </summary>
        private void HsRadioButton2_Click(object sender, RoutedEventArgs e)
        {
            callText.Visibility = Visibility.Collapsed;
            putText.Visibility = Visibility.Visible;

            var action = new Action(() =>
            {
                volatilityTermStructureViewModel.callPutType = 2;
                volatilityTermStructureViewModel.TimeInitDataGridTAll(volatilityTermStructureViewModel.SelectedOptionModel.OptionSimpleName);
            });
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Call-only mode: hides the put label and reloads with callPutType 1.
        /// </summary>
        private void HsRadioButton1_Click(object sender, RoutedEventArgs e)
        {
            callText.Visibility = Visibility.Visible;
            putText.Visibility = Visibility.Collapsed;

            var action = new Action(() =>
            {
                volatilityTermStructureViewModel.callPutType = 1;
                volatilityTermStructureViewModel.TimeInitDataGridTAll(volatilityTermStructureViewModel.SelectedOptionModel.OptionSimpleName);
            });
            Application.Current.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Stops the view model's timer so its ticks end when the window closes.
        /// </summary>
        private void HsWindow_Closed(object sender, EventArgs e)
        {
            TradeUtility.getInstance().T2Uint("volatilityTermStructureViewModel");
            volatilityTermStructureViewModel.dispatcherTimer.Stop();
        }
    }
}
