/*
 * A WPF user control for entering strategy orders, with a StrategyOrderInsertViewModel as its data
 * context. When the price and count inputs lose focus, their values are snapped to valid steps.
 * The order button checks the code and amount before it runs the view model's entrust command. The
 * control subscribes to the event aggregator on Loaded and unsubscribes on Unloaded, so EntrustHq
 * messages reach it only while it is loaded.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// StrategyOrderInsertView.xaml 的交互逻辑
    /// </summary>
    public partial class StrategyOrderInsertView : UserControl, IHandle<EntrustHq>
    {
        private StrategyOrderInsertViewModel viewMode = null;

        public StrategyOrderInsertView()
        {
            if (null == viewMode)
            {
                viewMode = new StrategyOrderInsertViewModel();
            }
            this.DataContext = viewMode;
            this.InitializeComponent();
        }

        private void numudprice_LostFocus(object sender, RoutedEventArgs e)
        {
            // 终止处理
            HsNumericUpDown numeric = sender as HsNumericUpDown;
            // A zero Interval is excluded because it is the divisor below.
            if (null == numeric || null == numeric.Value || numeric.Interval == 0)
                return;

            double interval = Decimal.ToDouble(numeric.Interval);
            Decimal? value = numeric.Value;
            // The price snaps to the nearest multiple of Interval. For example, with Interval
            // 0.05, 10.07 gives 201.4, which rounds to 201 and yields 10.05. Math.Round rounds
            // midpoints to even, so 201.5 becomes 202.
            double dprice = Decimal.ToDouble(value.Value / numeric.Interval);
            double price = Math.Round(dprice, 0);
            numeric.Value = new Decimal(price * interval);
        }

        private void numudCount_LostFocus(object sender, RoutedEventArgs e)
        {
            // 终止处理
            HsNumericUpDown numeric = sender as HsNumericUpDown;
            if (null == numeric || null == numeric.Value)
                return;
            // The cast truncates the fraction, so 12.7 becomes 12.
            int value = (int)numeric.Value.Value;
            // Setting zero first changes the property twice, so the integer is still pushed even
            // when it equals the current value.
            numeric.Value = Decimal.Zero;
            numeric.Value = new Decimal(value);
        }

        private void Entrust_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in order. The first failure logs a business error, focuses the offending
            // input and skips the command.
            if (string.IsNullOrWhiteSpace(cbCode.InnerText))
            {
                NLogger.LogBusiError(TradeLang.HQ_CODE_SELECT);
                cbCode.Focus();
                return;
            }

            if (viewMode.EntrustAmount <= 0)
            {
                NLogger.LogBusiError(TradeLang.HQ_COUNT_INPUT);
                numudCount.Focus();
                return;
            }

            viewMode.EntrustCommand.Execute(null);
        }

        private void StrategyOrderInsertView_Loaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Subscribe(this);
        }

        private void StrategyOrderInsertView_Unloaded(object sender, RoutedEventArgs e)
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            if (value.Type == EntrustHqType.DblClickQuote)
            {
                Keyboard.Focus(btnOrder);
            }
        }
    }
}
