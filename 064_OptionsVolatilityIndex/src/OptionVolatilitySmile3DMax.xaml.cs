/*
 * Drives the window that shows a 3D volatility smile, passing the user's choices to a view model
 * built from the constructor arguments and bound as the data context. Radio buttons set the view
 * model's call/put and chart-type fields and then call its refresh methods. Chart type 1 is the
 * strike-price view and 2 is the delta view. The view model's own timer drives real-time mode,
 * while this window's one-shot timer redraws about a second after the history time slider moves.
 * On load, history data is cached on a background task, and the history radio button is enabled
 * once that finishes.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using Quote.DataAccessCenter.CommonTypes.FutureOptionTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using OptionsCommonLibs;
using Quote.DataAccessCenter.CommonTypes.GeneralOptionTypes;
using System.Windows.Input;

namespace OptionsVolatilityIndex
{
    /// <summary>
    /// OptionVolatilitySmile3DMax.xaml 的交互逻辑
    /// </summary>
    public partial class OptionVolatilitySmile3DMax : HsWindow
    {
        /// <summary>
        /// Created from the constructor arguments. The handlers read and write its call/put, chart
        /// type, history flag and date fields directly, then ask it to redraw.
        /// </summary>
        OptionVolatilitySmile3DMaxViewModel optionVolatilitySmile3DViewModel;
        /// <summary>
        /// One-based position of the time slider, clamped to the number of loaded minutes; 1
        /// corresponds to the 09:31 label.
        /// </summary>
        private int currentSliderValue = 1;
        /// <summary>
        /// Last date string the picker accepted, in yyyy-MM-dd form. Starting empty lets the first
        /// available date pass the repeat check.
        /// </summary>
        private string last_newDateStr = "";

        public OptionVolatilitySmile3DMax(Dictionary<string, object> args)
        {
            InitializeComponent();
            optionVolatilitySmile3DViewModel = new OptionVolatilitySmile3DMaxViewModel(args);
            DataContext = optionVolatilitySmile3DViewModel;
            // Picking another underlying runs the view model's switch: it resubscribes and redraws, and in
            // history mode reloads that underlying's minutes.
            selectETF.SelectionChanged += (s, e) => optionVolatilitySmile3DViewModel.OptionModelSelectionChanged.Execute(selectETF.SelectedIndex);
            this.Loaded += OptionVolatilitySmile3DMax_Loaded;
        }

        private void OptionVolatilitySmile3DMax_Loaded(object sender, RoutedEventArgs e)
        {
            // Only attaches the handler and sets the interval; the window timer is started later,
            // by slider moves.
            SetTimer();
            //初始化历史数据
            HistoryCache_Click();
        }


        private void HsRadioButtonCall_Click(object sender, RoutedEventArgs e)
        {
            if (optionVolatilitySmile3DViewModel != null)
            {
                // Call is 1, put is 2 and both is 0. The strike and delta charts keep separate
                // fields, so both are set and both are refreshed.
                optionVolatilitySmile3DViewModel.callOrPut = 1;
                optionVolatilitySmile3DViewModel.OnCallIndexChanged();

                optionVolatilitySmile3DViewModel.callOrPutDelta = 1;
                optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
            }
        }

        private void HsRadioButtonPut_Click(object sender, RoutedEventArgs e)
        {
            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.callOrPut = 2;
                optionVolatilitySmile3DViewModel.OnCallIndexChanged();

                optionVolatilitySmile3DViewModel.callOrPutDelta = 2;
                optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
            }
        }

        private void StrikePrice_Click(object sender, RoutedEventArgs e)
        {
            StrikePrice_ClickData(true);
        }

        private void StrikePrice_ClickData(bool flag)
        {
            WrapPanelStrikePrice.Visibility = Visibility.Visible;

            GridStrikePrice.Visibility = Visibility.Visible;
            GridDelta.Visibility = Visibility.Collapsed;

            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.chartType = 1;
                if (flag)
                {
                    // With flag false the panels and chart type switch without an immediate
                    // redraw, for a caller that redraws afterwards itself.
                    optionVolatilitySmile3DViewModel.OnCallIndexChanged();
                }
            }
        }

        private void Delta_Click(object sender, RoutedEventArgs e)
        {
            // When call-and-put (0) is selected, HsRadioButton1 is checked before switching to the
            // delta chart; callOrPutDelta is left as it was.
            if (optionVolatilitySmile3DViewModel.callOrPut == 0)
            {
                HsRadioButton1.IsChecked = true;
            }
            WrapPanelStrikePrice.Visibility = Visibility.Collapsed;

            GridStrikePrice.Visibility = Visibility.Collapsed;
            GridDelta.Visibility = Visibility.Visible;

            if (optionVolatilitySmile3DViewModel != null)
            {
                optionVolatilitySmile3DViewModel.chartType = 2;
                optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
            }
        }

        private void HsRadioButtonCallAndPut_Click(object sender, RoutedEventArgs e)
        {
            if (optionVolatilitySmile3DViewModel != null)
            {
                // Only the strike chart field receives 0; callOrPutDelta is not touched.
                optionVolatilitySmile3DViewModel.callOrPut = 0;
                optionVolatilitySmile3DViewModel.OnCallIndexChanged();
            }
        }

        //刷新图表的定时器
        System.Timers.Timer dispatcherTimer = new System.Timers.Timer();

        /// <summary>
        /// The window timer fires once per second on a thread-pool thread, but updateChart stops it
        /// on every run, so each Start yields a single redraw. Only updateUptoZoomSlider starts it.
        /// </summary>
        private void SetTimer()
        {
            dispatcherTimer.Elapsed += new ElapsedEventHandler(dispatcherTimer_tick);
            dispatcherTimer.Interval = 1000;
        }

        private void dispatcherTimer_tick(object sender, EventArgs e)
        {
            updateChart();
        }

        private void updateChart()
        {
            // Elapsed runs off the UI thread, so the redraw is queued on the application
            // dispatcher. Any exception the redraw throws is caught and discarded.
            Application.Current.Dispatcher.BeginInvoke(
           new Action(() =>
           {
               try
               {
                   if (optionVolatilitySmile3DViewModel != null)
                   {
                       if (optionVolatilitySmile3DViewModel.chartType == 1)
                       {
                           optionVolatilitySmile3DViewModel.OnCallIndexChanged();
                       }
                       if (optionVolatilitySmile3DViewModel.chartType == 2)
                       {
                           optionVolatilitySmile3DViewModel.OnCallIndexChangedDelta();
                       }
                   }
               }
               catch (Exception e)
               {
               }
           }));
            // Stopping after queueing makes the timer one-shot. Direct calls from the mode buttons
            // also stop it.
            dispatcherTimer.Stop();
        }

        private void HsWindow_Closed(object sender, CancelEventArgs e)
        {
            // Cancelling the close keeps the window and its view model for reuse. The real-time
            // timer is stopped while the window is hidden, and startTimer can resume it.
            optionVolatilitySmile3DViewModel.dispatcherTimer.Stop();
            this.Visibility = Visibility.Hidden;
            e.Cancel = true;
        }

        /// <summary>
        /// 实时模式下启动定时器
        /// </summary>
        public void startTimer()
        {
            // Restarts only in real-time mode; in history mode the view model's timer stays
            // stopped.
            if (this.HsRadioButtonReal.IsChecked == true)
            {
                optionVolatilitySmile3DViewModel.dispatcherTimer.Start();
            }
        }

        private void HsRadioButtonReal_Click(object sender, RoutedEventArgs e)
        {
            DeltaRadio.IsEnabled = true;
            selectTime.IsEnabled = true;
            sliderGrid.Visibility = Visibility.Hidden;
            // 0 marks real-time mode for the view model. The immediate redraw covers the wait
            // until its timer first fires.
            optionVolatilitySmile3DViewModel.IsHistoryFlag = 0;
            updateChart();
            optionVolatilitySmile3DViewModel.dispatcherTimer.Start();
        }

        private void HsRadioButtonHistory_Click(object sender, RoutedEventArgs e)
        {
            //如果缓存按钮为正在下载，则切换到实时，并弹出提示
            if ("正在下载...".Equals(HistoryCacheButton.Content.ToString()))
            {
                // The literal compared above must match the text HistoryCache_Click puts on the
                // button. While caching runs, the choice is undone and real-time stays selected.
                HsMessage.Show(this, "正在缓存历史数据，请稍后选择！", MessageTypes.Error);
                this.HsRadioButtonReal.IsChecked = true;
                this.HsRadioButtonHistory.IsChecked = false;
            }
            else
            {
                // History mode offers only the strike chart, so delta is disabled and the strike
                // view is forced without its own redraw. The updateChart call at the end does that
                // redraw.
                DeltaRadio.IsEnabled = false;
                DeltaRadio.IsChecked = false;
                StrikePriceRadio.IsChecked = true;
                StrikePrice_ClickData(false);
                selectTime.IsEnabled = false;
                sliderGrid.Visibility = Visibility.Visible;
                optionVolatilitySmile3DViewModel.IsHistoryFlag = 1;
                //停止实时数据的定时发布
                optionVolatilitySmile3DViewModel.dispatcherTimer.Stop();
                //清空上个图中的数据
                optionVolatilitySmile3DViewModel.Data = null;
                optionVolatilitySmile3DViewModel.DataDelta = null;
                //滑块初始化
                hsDatePicker.Value = DateTime.Now;
                optionVolatilitySmile3DViewModel.currentDate = DateTime.Now;
                // If the slider value changes, its ValueChanged handler runs at once and restarts
                // the window timer. The label text set next overrides what that handler wrote.
                ZoomSlider.Value = 1;
                ZoomLabel.Text = "09:31";
                //改变图形展示界面
                updateChart();
            }
        }

        private void hsDatePicker_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Ignored until history dates have been loaded into stockDates.
            if (optionVolatilitySmile3DViewModel != null && optionVolatilitySmile3DViewModel.stockDates.Count > 0)
            {
                DateTime newDate = (DateTime)this.hsDatePicker.Value;
                // Dates are compared as yyyy-MM-dd strings against the list kept under the
                // selected underlying's StockCode.
                string newDateStr = newDate.ToString("yyyy-MM-dd");

                //如果选举没有变化则直接返回
                if (last_newDateStr.Equals(newDateStr))
                {
                    return;
                }

                //如果不是在历史数据中可选择的日期范围
                if (!optionVolatilitySmile3DViewModel.stockDates[optionVolatilitySmile3DViewModel.SelectedOptionModel.StockCode].Contains(newDateStr))
                {
                    //将时间显示为历史模式最后一次更改的时间
                    hsDatePicker.Value = optionVolatilitySmile3DViewModel.currentDate;
                    // The picker has just been put back to the last accepted history date. The day
                    // status returns to downloaded and a message names the rejected day.
                    optionVolatilitySmile3DViewModel.DayCacheContent = "已下载";
                    HsMessage.Show(this, "没有" + newDateStr + "的数据，请重新选择！", MessageTypes.Error);
                }
                else
                {
                    // Stored only for accepted dates, so a rejected date is checked again the next
                    // time it is picked.
                    last_newDateStr = newDateStr;

                    //如果是历史模式 日期变化
                    optionVolatilitySmile3DViewModel.currentDate = (DateTime)this.hsDatePicker.Value;
                    optionVolatilitySmile3DViewModel.DayCacheContent = "正在下载...";
                    optionVolatilitySmile3DViewModel.historyETFPrice = "--";

                    // The task spins until at least 50 ms of Environment.TickCount have passed,
                    // then loads the new day on the pool thread. Int subtraction keeps the
                    // difference correct even when TickCount wraps to negative.
                    int tickcount = Environment.TickCount;
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        do
                        {
                        }
                        while ((Environment.TickCount - tickcount) < 50);
                        //从对应日期改成新的日期后，实时的画图
                        optionVolatilitySmile3DViewModel.UpdateHistoryDateCollection();
                    });
                    //滑块初始化
                    ZoomSlider.Value = 1;
                    ZoomLabel.Text = "09:31";
                }
            }
        }

        private void ZoomSlider_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //当选择时间滑块在拖动后更新图表
            updateUptoZoomSlider();
        }

        private void ZoomSlider_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
            {
                //当选择时间滑块在拖动后更新图表
                updateUptoZoomSlider();
            }
        }

        private void updateUptoZoomSlider()
        {
            if (hsDatePicker == null)
                return;
            // The slider value is truncated to an int and clamped. With 240 loaded minutes, a
            // value of 300 becomes 240 and reads index 239; with no minutes loaded it becomes 1.
            currentSliderValue = (int)ZoomSlider.Value;
            if (currentSliderValue > optionVolatilitySmile3DViewModel.curreentMinutes.Count)
            {
                currentSliderValue = optionVolatilitySmile3DViewModel.curreentMinutes.Count == 0 ? 1 : optionVolatilitySmile3DViewModel.curreentMinutes.Count;
            }
            if (optionVolatilitySmile3DViewModel.curreentMinutes.Count > 0)
            {
                // Colons become slashes in currentMinute. The label takes the five characters
                // starting eight from the end and turns them back, so an entry ending in 10:15:00
                // shows 10:15.
                optionVolatilitySmile3DViewModel.currentMinute = optionVolatilitySmile3DViewModel.curreentMinutes[currentSliderValue - 1].Replace(":", "/");
                ZoomLabel.Text = optionVolatilitySmile3DViewModel.currentMinute.Substring(optionVolatilitySmile3DViewModel.currentMinute.Length - 8, 5).Replace("/", ":");
                
            }
            else
            {
                // With no minutes loaded, the label counts from 09:30, so slider value 1 gives
                // 09:31 and 30 gives 10:00.
                ZoomLabel.Text = DateTime.Today.AddHours(9).AddMinutes(30).AddMinutes(currentSliderValue).ToString("HH:mm");
            }

            //检查原先的定时器的状态，如果是暂停状态则继续启动
            if (dispatcherTimer.Enabled == false)
            {
                // Starting only when stopped means a burst of slider moves within one second
                // yields a single redraw, about a second after the first move.
                dispatcherTimer.Start();
            }
        }

        /// <summary>
        /// 历史数据缓存方法
        /// </summary>
        private void HistoryCache_Click()
        {
            // The history radio handler checks for this exact text to refuse history mode while
            // caching runs.
            HistoryCacheButton.Content = "正在下载...";
            // The same 50 ms spin as on a date change. initHistoryData then runs on the pool
            // thread, and the UI changes are queued back to the dispatcher.
            int tickcount = Environment.TickCount;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                do
                {
                }
                while ((Environment.TickCount - tickcount) < 50);
                //搜索历史数据
                optionVolatilitySmile3DViewModel.initHistoryData();
                Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // History mode becomes selectable only here, after initHistoryData returns.
                    this.HsRadioButtonHistory.IsEnabled = true;
                    //下载结束NAME设为
                    HistoryCacheButton.Content = "已下载";
                }));
            });
        }

        private void ZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Mouse, keyboard and code-driven changes all arrive here too, so updateUptoZoomSlider
            // can run twice for one move. The second call finds the timer already running and does
            // not restart it.
            updateUptoZoomSlider();
        }
    }
}
