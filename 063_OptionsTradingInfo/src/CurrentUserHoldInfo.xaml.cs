/*
 * Hosts the place-order and price-info child controls beside the current user's option holdings,
 * which are bound to a CurrentUserHoldInfoViewModel. It also watches the trade login operator:
 * when RefreshComponent sees a different operator number, it reinitialises the view model. Buttons
 * switch between a total holdings grid and a single holdings grid. Focusing or clicking a holding
 * row builds OptionInfo and QuoteCode messages from that row and publishes them through the event
 * aggregator to other views. Each publish waits on a background task, then runs on the UI
 * dispatcher. The refresh button is guarded by a flag, so repeated clicks are ignored while a
 * refresh is pending.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace OptionsTradingInfo
{
    /// <summary>
    /// CurrentUserHoldInfo.xaml 的交互逻辑
    /// </summary>
    public partial class CurrentUserHoldInfo : UserControl
    {
        /// <summary>
        /// Operator number seen last. RefreshComponent compares it with the live login to detect an
        /// operator switch.
        /// </summary>
        private string currentOptionUserName = "";

        /// <summary>
        /// Sender id passed as the source of every message this control publishes.
        /// </summary>
        public static readonly string currentHandleId = "CurrentUserHoldInfo";

        private CurrentUserHoldInfoViewModel currentUserHoldInfoViewModel = null;

        /// <summary>
        /// Kept so that RefreshComponent can put the same instance into a fresh Frame on each
        /// refresh.
        /// </summary>
        private readonly UserControl placeOrderComponent;

        private readonly UserControl priceInfoComponent;

        /// <summary>
        /// Set and cleared only on the UI thread, in the click handler and its dispatched callback,
        /// so no locking is involved.
        /// </summary>
        private bool processing = false;

        /// <summary>
        /// Leaves the view model, DataContext, child controls and operator number unset; only the
        /// two-argument constructor wires these.
        /// </summary>
        public CurrentUserHoldInfo()
        {
            InitializeComponent();
        }

        public CurrentUserHoldInfo(UserControl placeOrderComponent, UserControl priceInfoComponent)
        {
            InitializeComponent();
            this.placeOrderComponent = placeOrderComponent;
            this.priceInfoComponent = priceInfoComponent;
            this.PlaceOrderComponent.Content = new Frame() { Content = this.placeOrderComponent };
            this.PriceInfoComponent.Content = new Frame() { Content = this.priceInfoComponent };
            currentUserHoldInfoViewModel = new CurrentUserHoldInfoViewModel();
            this.DataContext = currentUserHoldInfoViewModel;
            // Captured after the view model exists, so the first RefreshComponent only
            // reinitialises it if the operator has since changed.
            currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
        }

        public void RefreshComponent()
        {
            // An empty stored name is filled from the current login without calling InitPage, so
            // it never counts as an operator change.
            if (string.IsNullOrEmpty(currentOptionUserName))
            {
                currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
            }
            // Example: stored operator "A", login now "B". The name becomes "B" and the view model
            // reloads its page for the new operator.
            if (currentOptionUserName != CommonFields.currentTradeLoginOperator().OperatorNo)
            {
                currentOptionUserName = CommonFields.currentTradeLoginOperator().OperatorNo;
                currentUserHoldInfoViewModel.InitPage();
            }
            // New Frames are created on every refresh, each wrapping the same stored child
            // control.
            PlaceOrderComponent.Content = new Frame() { Content = this.placeOrderComponent };
            this.PriceInfoComponent.Content = new Frame() { Content = this.priceInfoComponent };
        }

        private void Other_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            HsMessage.Show("该功能未开放！", MessageTypes.Warning, null, null);
        }

        /// <summary>
        /// This handler and holdsingleButton2_Click show the single holdings grid. The other two
        /// handlers restore the total grid and its button.
        /// </summary>
        private void holdTotalButton1_Click(object sender, RoutedEventArgs e)
        {
            holdTotalButton1.Visibility = Visibility.Hidden;
            this.holdTotalButtonDatagrid.Visibility = Visibility.Hidden;
            this.holdsingleButtonDatagrid.Visibility = Visibility.Visible;
        }

        private void holdTotalButton2_Click(object sender, RoutedEventArgs e)
        {
            holdTotalButton1.Visibility = Visibility.Visible;
            this.holdTotalButtonDatagrid.Visibility = Visibility.Visible;
            this.holdsingleButtonDatagrid.Visibility = Visibility.Hidden;
        }

        private void holdsingleButton1_Click(object sender, RoutedEventArgs e)
        {
            holdTotalButton1.Visibility = Visibility.Visible;
            this.holdTotalButtonDatagrid.Visibility = Visibility.Visible;
            this.holdsingleButtonDatagrid.Visibility = Visibility.Hidden;
        }

        private void holdsingleButton2_Click(object sender, RoutedEventArgs e)
        {
            holdTotalButton1.Visibility = Visibility.Hidden;
            this.holdTotalButtonDatagrid.Visibility = Visibility.Hidden;
            this.holdsingleButtonDatagrid.Visibility = Visibility.Visible;
        }

        private void DataGridHoldTotal_GotFocus(object sender, RoutedEventArgs e)
        {
            // The focused element may be a cell or an inner control; its DataContext is the row
            // model when focus landed inside a row.
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            object dataContext = element.DataContext;
            HoldTotalModel holdTotalModel = null;
            if (dataContext != null && dataContext is HoldTotalModel)
            {
                holdTotalModel = (HoldTotalModel)dataContext;
                SendMsg(holdTotalModel);
            }
            else
            {
                // Focus without a row model, such as on the grid itself with nothing selected,
                // falls back to the first row.
                HsDataGrid holdTotalList = sender as HsDataGrid;
                if (holdTotalList.Items.Count > 0 && holdTotalList.SelectedItem == null)
                {
                    holdTotalModel = holdTotalList.Items[0] as HoldTotalModel;
                    SendMsg(holdTotalModel);
                }
            }
        }

        /// <summary>
        /// The summary row "汇总" is skipped because it stands for no single contract.
        /// </summary>
        private void SendMsg(HoldTotalModel holdTotalModel)
        {
            if ("汇总".Equals(holdTotalModel.MarketName)) return;
            // A spin of about 250 ms on a pool thread runs before the UI update. The TickCount
            // difference stays correct across its int wraparound because the arithmetic is
            // unchecked.
            int tick = Environment.TickCount;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                while ((Environment.TickCount - tick) < 250) ;
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // DirectionType is "1" when BuyOrSale is "买" and "2" for any other value,
                    // including null. OptionlLevel is fixed at 1.
                    OptionInfo optionInfo = new OptionInfo()
                    {
                        PrimaryCode = holdTotalModel.OptionCode,
                        ExchangeType = holdTotalModel.ExchangeType,
                        OptionlLevel = 1,
                        EnableAmount= holdTotalModel.EnableAmount,
                        DirectionType = (holdTotalModel.BuyOrSale == "买" ? "1" : "2")
                    };
                    string exchangeCode;
                    // ExchangeType "10" maps to market code "XSHO"; every other value maps to
                    // "XSZO".
                    if (holdTotalModel.ExchangeType.Equals("10"))
                    {
                        exchangeCode = "XSHO";
                    } 
                    else
                    {
                        exchangeCode = "XSZO";
                    }
                    QuoteCode quoteCode = new QuoteCode()
                    {
                        ProdCode = holdTotalModel.OptionCode,
                        MarketCode = exchangeCode
                    };
                    // The OptionInfo goes to the lightweight order panel and the QuoteCode to
                    // "StockAssociatedPage", both with this control as sender.
                    UcfContext.EventAggregator.Publish(optionInfo, false, currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);
                    UcfContext.EventAggregator.Publish(quoteCode, false, currentHandleId, "StockAssociatedPage");
                }));
            });
        }

        private void Flush_Click(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive while a refresh is queued are dropped. The flag clears only after
            // RefreshClick returns on the UI thread.
            if (processing) return;
            processing = true;
            int tick = Environment.TickCount;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                while ((Environment.TickCount - tick) < 50) ;
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    currentUserHoldInfoViewModel.RefreshClick();
                    processing = false;
                }));
            });
        }

        /// <summary>
        /// Resolves the row the same way DataGridHoldTotal_GotFocus does, but publishes only code,
        /// exchange type and level to "TPriceOptionTrade".
        /// </summary>
        private void EditSubParam_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HoldTotalModel holdTotalModel = null;
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            object dataContext = element.DataContext;
            if (dataContext != null && dataContext is HoldTotalModel)
            {
                holdTotalModel = (HoldTotalModel)dataContext;
            }
            else
            {
                HsDataGrid holdTotalList = sender as HsDataGrid;
                if (holdTotalList != null && holdTotalList.Items.Count > 0 && holdTotalList.SelectedItem == null)
                {
                    holdTotalModel = (holdTotalList.Items[0] as HoldTotalModel);
                }
            }
            // holdTotalModel stays null when the grid has rows selected but the click source has
            // no model. Nothing is sent then.
            if (holdTotalModel == null) return;
            if ("汇总".Equals(holdTotalModel.MarketName)) return;
            int tick = Environment.TickCount;
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                while ((Environment.TickCount - tick) < 250) ;
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    OptionInfo optionInfo = new OptionInfo()
                    {
                        PrimaryCode = holdTotalModel.OptionCode,
                        ExchangeType = holdTotalModel.ExchangeType,
                        OptionlLevel = 1
                    };
                    UcfContext.EventAggregator.Publish(optionInfo, false, currentHandleId, "TPriceOptionTrade");
                }));
            });
        }
    }
}
