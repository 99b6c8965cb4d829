/*
 * A WPF panel for the current day's deals that hosts two injected controls and binds to its own
 * view model. When a deal row gets focus or is clicked, it publishes that row's option code and
 * exchange type through the event aggregator to other pages. Each publish, and the refresh
 * button's work, runs on a pool thread that first spins for a fixed delay and then hands off to
 * the UI dispatcher. RefreshComponent re-initialises the view model when the logged-in trade
 * operator has changed.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using HSUCF.WPF.Controls;

namespace OptionsTradingInfo
{
    /// <summary>
    /// CurrentDayDealInfo.xaml 的交互逻辑
    /// </summary>
    public partial class CurrentDayDealInfo : UserControl
    {

        /// <summary>
        /// Passed as the sender id on every Publish call from this control.
        /// </summary>
        public static readonly string currentHandleId = "CurrentDayDealInfo";

        /// <summary>
        /// Operator number last seen, compared on each RefreshComponent call to detect an operator
        /// switch.
        /// </summary>
        string currentOptionUserName = "";

        private CurrentDayDealInfoViewModel currentDayDealInfoViewModel;
        private readonly UserControl placeOrderComponent;
        private readonly UserControl priceInfoComponent;
        /// <summary>
        /// Only loads the XAML; no view model, data context or hosted components are set here.
        /// </summary>
        public CurrentDayDealInfo()
        {
            InitializeComponent();
        }

        public CurrentDayDealInfo(UserControl placeOrderComponent, UserControl priceInfoComponent)
        {
            InitializeComponent();
            this.placeOrderComponent = placeOrderComponent;
            this.priceInfoComponent = priceInfoComponent;
            PlaceOrderComponent.Content = new System.Windows.Controls.Frame {Content = this.placeOrderComponent };
            PriceInfoComponent.Content = new System.Windows.Controls.Frame { Content = this.priceInfoComponent };
            currentDayDealInfoViewModel = new CurrentDayDealInfoViewModel();
            this.DataContext = currentDayDealInfoViewModel;
            currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
        }
        /// <summary>
        /// On the first call an empty stored operator is filled in. If the stored operator is "A"
        /// and the current one is "B", InitPage runs and "B" is stored. The hosted controls are
        /// then placed in new Frames each time.
        /// </summary>
        public void RefreshComponent()
        {
            if (string.IsNullOrEmpty(currentOptionUserName))
            {
                currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
            }
            if (currentOptionUserName != CommonFields.currentTradeLoginOperator().OperatorNo)
            {
                currentDayDealInfoViewModel.InitPage();
                currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
            }
            PlaceOrderComponent.Content = new Frame { Content = placeOrderComponent };
            PriceInfoComponent.Content = new Frame { Content = priceInfoComponent };
            
        }

        /// <summary>
        /// Uses the focused element's deal row when there is one; otherwise, if the grid has rows
        /// and nothing is selected, it sends the first row.
        /// </summary>
        private void DataGridDealDetail_GotFocus(object sender, RoutedEventArgs e)
        {
           var dateContextObj = ((System.Windows.FrameworkElement)e.OriginalSource).DataContext;
            CurrentDayDealModel currentDayDealModel;
            if (dateContextObj != null && dateContextObj is CurrentDayDealModel)
            {
                currentDayDealModel = (CurrentDayDealModel)dateContextObj;
                SendMsg(currentDayDealModel);
           }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    SendMsg(dataGrid.Items[0] as CurrentDayDealModel);
                }
            }
        }

        /// <summary>
        /// A null model, such as a first item that is not a deal row, publishes nothing.
        /// </summary>
        private void SendMsg(CurrentDayDealModel currentDayDealModel)
        {
            if (currentDayDealModel == null)
            {
                return;
            }
            // Environment.TickCount counts milliseconds, and the unchecked int subtraction below
            // still gives the elapsed time if the counter wraps.
            int processingBegin = Environment.TickCount;
            #region 使用同一个id会导致别的页面点击了单子会向交易页面发送信息

            Task.Factory.StartNew(() =>
            {
                // Spins a pool thread for about 250 ms, then marshals the publishes onto the UI
                // thread.
                do
                {
                } while (Environment.TickCount - processingBegin < 250);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var optionInfo = new OptionInfo() { PrimaryCode = currentDayDealModel.OptionCode, ExchangeType = currentDayDealModel.ExchangeType };
                    // Addressed to the light place-order component's handle id.
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(optionInfo, false, currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);
                    //接口统一 发送证券行情组件的 期权联动
                    var qc = new QuoteCode() { ProdCode = currentDayDealModel.OptionCode, MarketCode = currentDayDealModel.ExchangeType.Equals("10") ? "XSHO" : "XSZO" };
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(qc, false, currentHandleId,
                                                        "StockAssociatedPage");
                    return;
                }), null);
                return;
            });

            #endregion
        }
        /// <summary>
        /// Chooses the row in the same way as the focus handler, but here the grid cast is
        /// null-checked. It sends only an OptionInfo, addressed to "TPriceOptionTrade".
        /// </summary>
        private void EditSubParam_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CurrentDayDealModel currentDayDealModel = null;
            var dateContextObj = ((System.Windows.FrameworkElement)e.OriginalSource).DataContext;
            if (dateContextObj != null && dateContextObj is CurrentDayDealModel)
            {
                currentDayDealModel = (CurrentDayDealModel)dateContextObj;
            }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    currentDayDealModel = dataGrid.Items[0] as CurrentDayDealModel;
                }
            }

            if (currentDayDealModel == null)
            {
                return;
            }

            #region 使用同一个id会导致别的页面点击了单子会向交易页面发送信息

            int processingBegin = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {
                } while (Environment.TickCount - processingBegin < 250);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var optionInfo = new OptionInfo() { PrimaryCode = currentDayDealModel.OptionCode, ExchangeType = currentDayDealModel.ExchangeType};
                    HSUCF.WPF.Core.UcfContext.EventAggregator.Publish(optionInfo, false, currentHandleId,
                                                        "TPriceOptionTrade");
                    return;
                }), null);
                return;
            });

            #endregion
        }

        /// <summary>
        /// Set and cleared on the UI thread, so refresh clicks made during the delay and the
        /// refresh itself are ignored.
        /// </summary>
        private bool processing;
        private void flush_click(object sender, RoutedEventArgs e)
        {
            if (!processing)
            {
                processing = true;
                #region 使用同一个id会导致别的页面点击了单子会向交易页面发送信息

                int processingBegin = Environment.TickCount;
                // Waits about 50 ms on a pool thread before the refresh runs on the dispatcher.
                Task.Factory.StartNew(() =>
                {
                    do
                    {
                    } while (Environment.TickCount - processingBegin < 50);
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The flag is cleared only after RefreshClick returns, so an exception
                        // here would leave further refresh clicks ignored.
                        currentDayDealInfoViewModel.RefreshClick();
                        processing = false;
                        return;
                    }), null);
                    return;
                });

                #endregion
            }
        }
    }
}
