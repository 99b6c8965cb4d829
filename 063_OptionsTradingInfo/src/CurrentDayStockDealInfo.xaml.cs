/*
 * A WPF user control that lists the current day's deals through a view model set as its
 * DataContext, and shows a supplied control inside a Frame in its StockCapital area. Clicking a
 * deal row waits about 250 ms on a background task, then returns to the UI dispatcher and
 * publishes an OptionInfo through the UCF event aggregator so the "TPriceOptionTrade" handler can
 * follow that option. The refresh button reloads the view model after about 50 ms, and a flag
 * drops further clicks while one is pending.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using HSUCF.WPF.Controls;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace OptionsTradingInfo
{
    /// <summary>
    ///CurrentDayStockDealInfo.xaml 的交互逻辑
    /// </summary>
    public partial class CurrentDayStockDealInfo : UserControl
    {
        CurrentDayStockDealInfoViewModel CurrentDayStockDealInfoViewModel;
        /// <summary>
        /// Passed as the sender id on every Publish call in this control.
        /// </summary>
        public static readonly string currentHandleId = "CurrentDayStockDealInfo";

        private readonly UserControl StockCapitalComponent;

        /// <summary>
        /// Sets neither the view model nor the hosted control, and RefreshComponent and flush_click
        /// call into the view model.
        /// </summary>
        public CurrentDayStockDealInfo()
        {
            InitializeComponent();
        }

        public CurrentDayStockDealInfo(UserControl stockCapitalComponent)
        {
            InitializeComponent();
            CurrentDayStockDealInfoViewModel = new CurrentDayStockDealInfoViewModel();
            DataContext = CurrentDayStockDealInfoViewModel;
            StockCapitalComponent = stockCapitalComponent;
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        public void RefreshComponent()
        {
            this.CurrentDayStockDealInfoViewModel.RefreshClick();
            // Each call wraps the same hosted component instance in a new Frame.
            this.StockCapital.Content = new Frame { Content = this.StockCapitalComponent };
        }

        private void DataGridDealDetail_GotFocus(object sender, RoutedEventArgs e)
        {
            var data = ((FrameworkElement)e.OriginalSource).DataContext;
            if (data != null && data is CurrentDayDealModel)
            {
                var currentDayDealModel = (CurrentDayDealModel)data;
            }
            else
            {
                var dataGrid = sender as HsDataGrid;
                if(dataGrid.Items.Count > 0)
                {
                    var selectItem = dataGrid.SelectedItem;
                }
            }
        }     

        /// <summary>
        /// Publishes two messages: an OptionInfo to the light order component, and a QuoteCode
        /// whose ProdCode is also the option code to "StockAssociatedPage".
        /// </summary>
        private void SendMsg(CurrentDayDealModel currentDayDealModel)
        {
            var start = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    // Spins on a pool thread until at least 250 ms of TickCount have passed; int
                    // subtraction still yields the elapsed time if TickCount wraps.
                    if ((Environment.TickCount - start) >= 250)
                    {
                        break;
                    }
                }
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //期权联动快速交易
                    var optionInfoQuoteCode = new OptionInfo
                    {
                        PrimaryCode = currentDayDealModel.OptionCode,
                        ExchangeType = currentDayDealModel.ExchangeType,
                    };
                    UcfContext.EventAggregator.Publish(optionInfoQuoteCode, false, currentHandleId, new string[] {
                        PlaceOrderLightlyComponentViewModel.currentHandleId
                    });
                    //对应的股票的联动
                    var stockQuoteCode = new QuoteCode
                    {
                        ProdCode = currentDayDealModel.OptionCode,
                        MarketCode = currentDayDealModel.ExchangeType.Equals("10") ? "XSHO" : "XSZO",
                    };
                    UcfContext.EventAggregator.Publish(stockQuoteCode, false, currentHandleId, new string[] {
                        "StockAssociatedPage"
                    });
                }));
            });
        }

        /// <summary>
        /// 选中成交记录，联动期权交易
        /// </summary>
        private void EditSubParam_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Stays null unless a deal is resolved below, which ends the handler at the null
            // check.
            CurrentDayDealModel currentDayDealModel = null;
            var data = ((FrameworkElement)e.OriginalSource).DataContext;
            // A click on a row cell carries that row's deal as its DataContext.
            if (data != null && data is CurrentDayDealModel)
            {
                currentDayDealModel = (CurrentDayDealModel)data;
            }
            else
            {
                // Assumes the handler is attached to an HsDataGrid; any other sender yields null
                // here and throws on Items.
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0)
                {
                    var selectItem = dataGrid.SelectedItem;
                    // Only with no selection does the first item stand in: with 3 rows and none
                    // selected, row 0 is used; if a row is selected, nothing is published.
                    if (selectItem == null)
                    {
                        currentDayDealModel = dataGrid.Items[0] as CurrentDayDealModel;
                    }
                }
            }
            if (currentDayDealModel == null)
            {
                return;
            }
            var start = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if ((Environment.TickCount - start) >= 250)
                    {
                        break;
                    }
                }
                // The publish is posted to the UI thread, so handlers run there and not on the
                // pool thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    //期权交易联动
                    var optionInfoQuoteCode = new OptionInfo
                    {
                        PrimaryCode = currentDayDealModel.OptionCode,
                        ExchangeType = currentDayDealModel.ExchangeType,
                    };
                    UcfContext.EventAggregator.Publish(optionInfoQuoteCode, false, currentHandleId, new string[] { "TPriceOptionTrade" });
                }));
            });
        }

        /// <summary>
        /// 刷新安全锁
        /// </summary>
        private bool processing = false;
        private void flush_click(object sender,RoutedEventArgs e)
        {            
            if(!processing)
            {
                processing = true;
                var start = Environment.TickCount;
                Task.Factory.StartNew(() =>
                {
                    while (true)
                    {
                        if ((Environment.TickCount - start) >= 50)
                        {
                            break;
                        }
                    }
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.CurrentDayStockDealInfoViewModel.RefreshClick();
                        // Cleared only after RefreshClick returns, so clicks during the 50 ms wait
                        // and the refresh are ignored rather than queued.
                        processing = false;
                    }));
                });
            }           
        }

    }
}
