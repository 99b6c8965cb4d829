/*
 * Code-behind for a user control that hosts a supplied capital component and handles clicks and
 * focus on a grid of current-day entrusts. When a row is focused or clicked, a thread-pool task
 * waits briefly, then hands off to the UI dispatcher, which publishes the row's option code
 * through the event aggregator to named handlers. SendMsg also sends a quote code to
 * "StockAssociatedPage". The view model is built by the component-taking constructor and used as
 * DataContext, and the select-all toggle and refresh both act on it. A processing flag keeps
 * refresh requests from overlapping.
 */
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Prironor.DataModel;
using System.Windows.Media.Animation;
using QUABERIX.Common.Models;
using System.Windows;
using HSUCF.WPF.Controls;
using CommonDataInterfaceCenter;
using System.Windows.Input;
using System.Threading.Tasks;
namespace OptionsTradingInfo
{
    public partial class CapitalStock : UserControl
    {
        /// <summary>
        /// Sender id passed as the third argument of every Publish call below.
        /// </summary>
        public static readonly string currentHandleId = "CapitalStock";
        /// <summary>
        /// Stays null when the parameterless constructor is used, because only the other
        /// constructor assigns it.
        /// </summary>
        readonly CapitalStockViewModel CapitalStockViewModel;
        readonly UserControl StockCapitalComponent;
        /// <summary>
        /// Set when a refresh click is accepted and cleared inside the dispatcher callback, so it
        /// is only read and written on the UI thread.
        /// </summary>
        bool processing = false;
        /// <summary>
        /// Click counter for the select-all toggle; starting at 1 makes the first click even, so
        /// that click checks every row.
        /// </summary>
        int i = 1;
        public CapitalStock()
        {
            InitializeComponent();
        }

        public CapitalStock(UserControl stockCapitalComponent)
        {
            this.InitializeComponent();
            this.CapitalStockViewModel = new CapitalStockViewModel();
            this.DataContext = this.CapitalStockViewModel;
            this.StockCapitalComponent = stockCapitalComponent;
            // Runs after DataContext is set, so the hosted component is placed once the view model
            // exists.
            this.RefreshComponent();
        }

        public void RefreshComponent()
        {
            // Each call wraps the same component in a new Frame and replaces the StockCapital
            // content.
            this.StockCapital.Content = new Frame() { Content = this.StockCapitalComponent };
        }

        /// <summary>
        /// 全选，全不选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Check_Click(object sender, RoutedEventArgs e)
        {
            i++;
            // Parity picks the state: clicks one, two and three move i to 2, 3 and 4, giving
            // check, uncheck, check.
            if (i % 2 == 0)
            {
                foreach (CurrentDayEntrustModel currentDayEntrustModel in this.CapitalStockViewModel.entrustAbleToCancelColletcion)//选择日委托需要撤单的项 
                {
                    currentDayEntrustModel.IsCheck = true;
                }
            }
            else
            {
                foreach (CurrentDayEntrustModel currentDayEntrustModel in this.CapitalStockViewModel.entrustAbleToCancelColletcion)//选择日委托需要撤单的项 
                {
                    currentDayEntrustModel.IsCheck = false;
                }
            }
        }

        /// <summary>
        /// 撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Check_Cancel_Click(object sender, RoutedEventArgs e)
        {
            bool isNothing = false;
            List<CommonOptionWithdrawParameter> list = new List<CommonOptionWithdrawParameter>();
            foreach (CurrentDayEntrustModel currentDayEntrustModel in this.CapitalStockViewModel.entrustAbleToCancelColletcion)
            {
            }
            if (isNothing == false)
            {
                HsMessageBox.Show(CommonFields.currentTradeWindow(), "请勾选符合要求的委托！");
                return;
            }
            this.CapitalStockViewModel.CancelEntrust(list);
        }

        /// <summary>
        ///  全部撤单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void All_Cancel_Click(object sender, RoutedEventArgs e)
        {
            bool isNothing = false;
            List<CommonOptionWithdrawParameter> list = new List<CommonOptionWithdrawParameter>();
            foreach (CurrentDayEntrustModel currentDayEntrustModel in this.CapitalStockViewModel.entrustAbleToCancelColletcion)
            {
            }
            if (isNothing == false)
            {
                HsMessageBox.Show(CommonFields.currentTradeWindow(), "没有可以申请撤单的委托！");
                return;
            }
            this.CapitalStockViewModel.CancelEntrust(list);
        }

        /// <summary>
        ///  接受焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridEntrust_GotFocus(object sender, RoutedEventArgs e)
        {
            // The element that received focus carries its grid row item as DataContext, which
            // identifies the entrust.
            var M = (e.OriginalSource as FrameworkElement).DataContext;
            if (M != null && M is CurrentDayEntrustModel)
            {
                CurrentDayEntrustModel currentDayEntrustModel = (CurrentDayEntrustModel)M;
                SendMsg(currentDayEntrustModel);//发送消息
            }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                // The first row stands in for the focused item only when the grid has rows and
                // none is selected.
                if (dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    // A first row that is not an entrust model becomes null here; SendMsg then
                    // sends nothing.
                    CurrentDayEntrustModel currentDayEntrustModel = dataGrid.Items[0] as CurrentDayEntrustModel;
                    SendMsg(currentDayEntrustModel);//发送消息
                }
            }
        }

        private void SendMsg(CurrentDayEntrustModel currentDayEntrustModel)
        {
            if (currentDayEntrustModel == null)
            {
                return;
            }
            // Spins on a pool thread for about 250 ms; the difference between the current
            // TickCount and the start stays correct across wrap-around in an unchecked context.
            int begin1 = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while ((Environment.TickCount - begin1) < 250);

                // Publishing goes back through the application dispatcher, so subscribers run on
                // the UI thread after the delay.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    ///发送消息                    
                    OptionInfo option = new OptionInfo()
                    {
                        PrimaryCode = currentDayEntrustModel.OptionCode,
                        ExchangeType = currentDayEntrustModel.ExchangeType,
                    };
                    // The option info goes only to the handler named by
                    // PlaceOrderLightlyComponentViewModel.currentHandleId.
                    UcfContext.EventAggregator.Publish(option, false, currentHandleId, new string[] { PlaceOrderLightlyComponentViewModel.currentHandleId });
                    //发送给 股票曲线
                    QUABERIX.Common.Models.QuoteCode quoteCode = new QUABERIX.Common.Models.QuoteCode()
                    {
                        ProdCode = currentDayEntrustModel.OptionCode,
                        MarketCode = currentDayEntrustModel.ExchangeType.Equals("10") ? "XSHO" : "XSZO",
                    };
                    // MarketCode comes from ExchangeType: "10" maps to "XSHO", and any other value
                    // maps to "XSZO".
                    UcfContext.EventAggregator.Publish(quoteCode, false, currentHandleId, new string[] { "StockAssociatedPage" });
                }), null);
            });
            return;
        }

        private void EditSubParam_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            CurrentDayEntrustModel currentDayEntrustModel = null;
            // Resolves the row the same way as the focus handler, but checks the grid for null
            // before reading its items.
            var M = (e.OriginalSource as FrameworkElement).DataContext;
            if (M != null && M is CurrentDayEntrustModel)
            {
                currentDayEntrustModel = (CurrentDayEntrustModel)M;
            }
            else
            {
                HsDataGrid dataGrid = sender as HsDataGrid;
                if (dataGrid != null && dataGrid.Items.Count > 0 && dataGrid.SelectedItem == null)
                {
                    currentDayEntrustModel = dataGrid.Items[0] as CurrentDayEntrustModel;
                }
            }

            if (currentDayEntrustModel == null)
            {
                return;
            }
            // Same 250 ms spin-then-dispatch pattern as SendMsg, keeping the click path and the
            // focus path in step.
            int begin1 = Environment.TickCount;
            Task.Factory.StartNew(() =>
            {
                do
                {

                } while ((Environment.TickCount - begin1) < 250);

                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    ///发送消息                    
                    OptionInfo option = new OptionInfo()
                    {
                        PrimaryCode = currentDayEntrustModel.OptionCode,
                        ExchangeType = currentDayEntrustModel.ExchangeType,
                    };
                    // Unlike SendMsg, only the option info is published, and only to the
                    // "TPriceOptionTrade" handler; no quote code is sent.
                    UcfContext.EventAggregator.Publish(option, false, currentHandleId, new string[] { "TPriceOptionTrade" });
                }), null);
            });
        }
        private void Flush_Click(object sender, RoutedEventArgs e)
        {
            // Clicks that arrive while a refresh is pending are dropped rather than queued.
            if (processing == false)
            {
                processing = true;
                int begin1 = Environment.TickCount;
                Task.Factory.StartNew(() =>
                {
                    do
                    {
                    } while ((Environment.TickCount - begin1) < 50);//发送消息过快，250ms会出现卡死现象；改为50ms可正常操作
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        // RefreshClick runs on the UI thread, because the view model is bound as
                        // DataContext.
                        this.CapitalStockViewModel.RefreshClick();
                        // Cleared only after the refresh call returns, so the next click can start
                        // a new cycle.
                        processing = false;
                    }), null);
                });
            }
        }
        /// <summary>
        /// 全选框的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The box flips only when the click's original source is the Border itself with a
            // CheckBox as its direct child; clicks that land on the CheckBox are left to the
            // CheckBox.
            Border b = e.OriginalSource as Border;
            if (b != null)
            {
                CheckBox checkbox = b.Child as CheckBox;
                if (checkbox != null)
                {
                    checkbox.IsChecked = !checkbox.IsChecked.Value;
                }
            }
        }
        
        private void Other_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void DataGridHoldTotal_GotFocus(object sender, RoutedEventArgs e)
        {

        }

        private void EditSubParam_MouseLeftButtonUp_hold(object sender, MouseButtonEventArgs e)
        {


        }
    }
}
