/*
 * Code-behind for a WPF panel that lists the current day's stock entrusts in two grids, a full
 * list and a cancellable list, and hosts a capital component passed in by the caller. The
 * constructor binds a view model and then calls RefreshComponent, which reloads the view model and
 * puts the capital component into a Frame. Paired buttons switch which grid is visible. Row clicks
 * wait briefly on a pool thread, then publish option and quote messages on the UI thread through
 * the shared event aggregator. A processing flag keeps refresh clicks from overlapping.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OptionsCommonLibs;

namespace OptionsTradingInfo
{
    public partial class CurrentDayStockEntrustInfo : UserControl
    {
        /// <summary>
        /// Passed as the source id in every Publish call in this control.
        /// </summary>
        public static readonly string currentHandleId = "CurrentDayStockEntrustInfo";
        readonly CurrentDayStockEntrustInfoViewModel CurrentDayStockEntrustInfoViewModel;
        readonly UserControl StockCapitalComponent;

        /// <summary>
        /// Only builds the XAML tree, so the view model and capital component stay unset.
        /// </summary>
        public CurrentDayStockEntrustInfo()
        {
            InitializeComponent();
        }

        public CurrentDayStockEntrustInfo(UserControl stockCapitalComponent)
        {
            InitializeComponent();
            // The view model has to exist before RefreshComponent runs, because RefreshComponent
            // calls RefreshClick on it.
            CurrentDayStockEntrustInfoViewModel = new CurrentDayStockEntrustInfoViewModel();
            DataContext = CurrentDayStockEntrustInfoViewModel;
            StockCapitalComponent = stockCapitalComponent;
            this.RefreshComponent();
        }

        /// <summary>
        /// This handler and entrustCancelButton2_Click lead to the same state: the cancellable grid
        /// is shown and the full grid is hidden.
        /// </summary>
        private void entrustTotalButton1_Click(object sender, RoutedEventArgs e)
        {
            entrustTotalButton1.Visibility = Visibility.Hidden;
            entrustTotalButton2.Visibility = Visibility.Visible;
            entrustCancelButton1.Visibility = Visibility.Visible;
            entrustCancelButton2.Visibility = Visibility.Hidden;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Hidden;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This handler and entrustTotalButton2_Click lead to the same state: the full grid is
        /// shown and the cancellable grid is hidden.
        /// </summary>
        private void entrustCancelButton1_Click(object sender, RoutedEventArgs e)
        {
            entrustTotalButton1.Visibility = Visibility.Visible;
            entrustTotalButton2.Visibility = Visibility.Hidden;
            entrustCancelButton1.Visibility = Visibility.Hidden;
            entrustCancelButton2.Visibility = Visibility.Visible;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Hidden;
        }

        private void entrustTotalButton2_Click(object sender, RoutedEventArgs e)
        {
            entrustCancelButton1.Visibility = Visibility.Hidden;
            entrustCancelButton2.Visibility = Visibility.Visible;
            entrustTotalButton1.Visibility = Visibility.Visible;
            entrustTotalButton2.Visibility = Visibility.Hidden;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Visible;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Hidden;
        }

        private void entrustCancelButton2_Click(object sender, RoutedEventArgs e)
        {
            entrustCancelButton1.Visibility = Visibility.Visible;
            entrustCancelButton2.Visibility = Visibility.Hidden;
            entrustTotalButton1.Visibility = Visibility.Hidden;
            entrustTotalButton2.Visibility = Visibility.Visible;
            EntrustTotalButtonDatagrid.Visibility = Visibility.Hidden;
            EntrustAbleToCancelDatagrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each call reloads the view model and wraps the same capital component in a new Frame.
        /// </summary>
        public void RefreshComponent()
        {
            CurrentDayStockEntrustInfoViewModel.RefreshClick();
            StockCapital.Content = new Frame { Content = StockCapitalComponent };
        }

        /// <summary>
        /// Click counter for Check_Click that starts at 1, so the first click makes it 2 and takes
        /// the even branch, and the next click takes the odd branch.
        /// </summary>
        int i = 1;
        private void Check_Click(object sender, RoutedEventArgs e)
        {
            i++;
            if (i % 2 == 0)
            {
                foreach (var item in CurrentDayStockEntrustInfoViewModel.entrustAbleToCancelColletcion)
                {

                }
            }
            else
            {
                foreach (var item in CurrentDayStockEntrustInfoViewModel.entrustAbleToCancelColletcion)
                {

                }
            }
        }

        private void Check_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The warning at the end is shown when isChecked is still false after the loop over
            // the cancellable collection.
            bool isChecked = false;
            System.Collections.Generic.List<CommonDataInterfaceCenter.CommonOptionWithdrawParameter> paramlist = new System.Collections.Generic.List<CommonDataInterfaceCenter.CommonOptionWithdrawParameter>();
            foreach (StockCurrentDayEntrustModel item in CurrentDayStockEntrustInfoViewModel.entrustAbleToCancelColletcion)
            {
               
            }
            if (!isChecked)
            {
                HsMessage.Show("请勾选符合要求的委托！", MessageTypes.Warning);
            }
        }

        private void All_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Same pattern as Check_Cancel_Click, with a different warning text.
            bool isChecked = false;
            System.Collections.Generic.List<CommonDataInterfaceCenter.CommonOptionWithdrawParameter> paramlist = new System.Collections.Generic.List<CommonDataInterfaceCenter.CommonOptionWithdrawParameter>();
            foreach (StockCurrentDayEntrustModel item in CurrentDayStockEntrustInfoViewModel.entrustAbleToCancelColletcion)
            {
              
            }
            if (!isChecked)
            {
                HsMessage.Show("没有可以申请撤单的委托！", MessageTypes.Warning);
            }
        }

        private void DataGridEntrust_GotFocus(object sender, RoutedEventArgs e)
        {
            // Takes the data item of the element that was actually clicked, which is how the row
            // gets picked.
            var obj = ((FrameworkElement)e.OriginalSource).DataContext;//确保选中数据
            if (obj != null && obj is CurrentDayEntrustModel)
            {
                var currentDayEntrustModel = (CurrentDayEntrustModel)obj;
            }
            else
            {
                // Fallback when the clicked element's DataContext is not an entrust row.
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0)
                {
                    var selectedItem = dataGrid.SelectedItem;
                }
            }
        }

        private void SendMsg(CurrentDayEntrustModel currentDayEntrustModel)
        {
            // Environment.TickCount differences still come out right after the int counter wraps.
            // For example, with tickCount 1000 the spin ends once TickCount reaches 1250.
            int tickCount = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - tickCount < 250);
                // The messages are built on the UI thread through the dispatcher, not on the pool
                // thread that did the waiting.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var optionInfoMessage = new OptionInfo
                    {
                        PrimaryCode = currentDayEntrustModel.OptionCode,
                        ExchangeType = currentDayEntrustModel.ExchangeType,
                    };

                    // Sends the option code and exchange type to the handle named by
                    // PlaceOrderLightlyComponentViewModel.currentHandleId.
                    UcfContext.EventAggregator.Publish(optionInfoMessage, false, currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);

                    QUABERIX.Common.Models.QuoteCode quoteCodeMessage = new QUABERIX.Common.Models.QuoteCode()
                    {
                        ProdCode = currentDayEntrustModel.OptionCode,
                        MarketCode = currentDayEntrustModel.ExchangeType.Equals("10") ? "XSHO" : "XSZO",
                    };
                    // Sends the same code again, as a quote code, to the "StockAssociatedPage"
                    // handle.
                    UcfContext.EventAggregator.Publish(quoteCodeMessage, false, currentHandleId, "StockAssociatedPage");
                }));
            });
        }

        private void EditSubParam_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CurrentDayEntrustModel currentDayEntrustModel = null;
            
            var obj = ((FrameworkElement)e.OriginalSource).DataContext;//确保选中数据
            if (obj != null && obj is CurrentDayEntrustModel)
            {
                currentDayEntrustModel = (CurrentDayEntrustModel)obj;
            }
            else
            {
                // Falls back to the first row only when the grid has rows and nothing is selected.
                // In every other case the model stays null and the method returns.
                var dataGrid = sender as HsDataGrid;
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    currentDayEntrustModel = dataGrid.Items[0] as CurrentDayEntrustModel;
                }
            }
            if (currentDayEntrustModel == null)
            {
                return;
            }
            int tickCount = Environment.TickCount;
            // Waits about 250 ms on a pool thread before publishing, the same pattern as SendMsg.
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while (Environment.TickCount - tickCount < 250);
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var optionInfoMessage = new OptionInfo
                    {
                        PrimaryCode = currentDayEntrustModel.OptionCode,
                        ExchangeType = currentDayEntrustModel.ExchangeType,
                    };
                    // Sends only the option info, to the "TPriceOptionTrade" handle.
                    UcfContext.EventAggregator.Publish(optionInfoMessage, false, currentHandleId, "TPriceOptionTrade");
                }));
            });
        }

        /// <summary>
        /// Set before the delayed refresh starts and cleared on the UI thread after RefreshClick
        /// returns. Clicks that arrive in between are ignored.
        /// </summary>
        bool processing;
        private void Flush_Click(object sender, RoutedEventArgs e)
        {
            if (!processing)
            {
                processing = true;
                int tickCount = Environment.TickCount;
                Task.Factory.StartNew(() =>
                {
                    do
                    {

                    } while (Environment.TickCount - tickCount < 50);

                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.CurrentDayStockEntrustInfoViewModel.RefreshClick();
                        processing = false;
                    }));
                });
            }
        }

        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets a click on the border around a checkbox toggle it, which makes the clickable
            // area larger than the checkbox itself.
            var border = e.OriginalSource as Border;
            if (border != null)
            {
                var checkBox = border.Child as CheckBox;
                if (checkBox != null)
                {
                    checkBox.IsChecked = !checkBox.IsChecked.Value;
                }
            }
        }
    }
}
