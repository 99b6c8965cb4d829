/*
 * Shows quote data for one contract and turns clicks on its prices into a bubbling FiveQuoteClick
 * routed event. The constructor binds the control to a NewFiveQuotesSoptVm from MtObjectLocator,
 * and SetCurrentCode hands each new snapshot to it. The click handlers read a price either from
 * that view model's current snapshot (limit up and limit down) or from the BSPrice selected in a
 * list (sell, last, buy). Each handler wraps the price in QuotePriceEventArgs and raises it, so an
 * ancestor element can receive it.
 */
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.UcExtend;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.Model;
using Prironor.Business.Core;
using Prironor.CustomControls.MTControl;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// UCFiveQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class UCFiveQuotes : UserControl
    {
        /// <summary>
        /// 五档行情点击事件 （买价，卖价，最新价）
        /// </summary>
        public static readonly RoutedEvent FiveQuoteClickEvent = EventManager.RegisterRoutedEvent(
             "FiveQuoteClick",
             RoutingStrategy.Bubble,
             typeof(EventHandler<QuotePriceEventArgs>),
             typeof(UCFiveQuotes));

        public UCFiveQuotes()
        {
            InitializeComponent();
            // SetCurrentCode casts this DataContext back with as and calls it directly, so
            // replacing it with another object makes that call throw; the limit price handlers use
            // null-conditional access instead and fall back to a price of 0.
            this.DataContext = MtObjectLocator.GetOrDefault<NewFiveQuotesSoptVm>();
        }

        /// <summary>
        /// 设置当前的合约行情快照（每个新的快照来都会调用一次）
        /// </summary>
        /// <param name="code"></param>
        public void SetCurrentCode(RspQryHQSnapshot code)
        {
            (this.DataContext as NewFiveQuotesSoptVm).SetCurrentCode(code);
        }


        /// <summary>
        /// 5档行情被点击事件EventHandler
        /// </summary>
        public event RoutedEventHandler FiveQuoteClickHandler
        {
            add { this.AddHandler(FiveQuoteClickEvent, value); }
            remove { this.RemoveHandler(FiveQuoteClickEvent, value); }
        }


        /// <summary>
        /// Builds a BSPrice that carries only the limit up price of the current snapshot, with
        /// code, exchange and amount left empty or zero; with no view model or no snapshot yet the
        /// price is 0 and the event is still raised.
        /// </summary>
        private void upPrice_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            var bsPrice = new BSPrice
            {
                Label = ResourceUtility.LoadString("GeneralUpPrice"),
                Price = (this.DataContext as NewFiveQuotesSoptVm)?.CurrentCode?.UpPx ?? 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
                UpPrice = 0,
                DownPrice = 0
            };
            if (bsPrice != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, bsPrice)
                {
                    BSPrice = bsPrice
                };
                this.RaiseEvent(args);
            }
        }

        /// <summary>
        /// Works like the limit up handler but takes DownPx from the current snapshot, again 0 when
        /// none is set.
        /// </summary>
        private void DownPrice_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            var bsPrice = new BSPrice
            {
                Label = ResourceUtility.LoadString("GeneralUpPrice"),
                Price = (this.DataContext as NewFiveQuotesSoptVm)?.CurrentCode?.DownPx ?? 0,
                Amount = 0,
                Code = string.Empty,
                Exchange = string.Empty,
                UpPrice = 0,
                DownPrice = 0
            };
            if (bsPrice != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, bsPrice)
                {
                    BSPrice = bsPrice
                };
                this.RaiseEvent(args);
            }
        }

        /// <summary>
        /// Sends the BSPrice currently selected in the SalePrice list; if nothing is selected, or
        /// the item is not a BSPrice, no event is raised.
        /// </summary>
        private void SalePrice_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            var bsPrice = SalePrice.SelectedItem as BSPrice;
            if (bsPrice != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, bsPrice)
                {
                    BSPrice = bsPrice
                };
                this.RaiseEvent(args);
            }
        }

        /// <summary>
        /// The same rule applies to the LastPrice list.
        /// </summary>
        private void LastPrice_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            var bsPrice = LastPrice.SelectedItem as BSPrice;
            if (bsPrice != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, bsPrice)
                {
                    BSPrice = bsPrice
                };
                this.RaiseEvent(args);
            }
        }

        /// <summary>
        /// The same rule applies to the BuyPrice list.
        /// </summary>
        private void BuyPrice_MouseLeftButtonUp(object c, MouseButtonEventArgs e)
        {
            var bsPrice = BuyPrice.SelectedItem as BSPrice;
            if (bsPrice != null)
            {
                var args = new QuotePriceEventArgs(FiveQuoteClickEvent, bsPrice)
                {
                    BSPrice = bsPrice
                };
                this.RaiseEvent(args);
            }
        }

    }
}
