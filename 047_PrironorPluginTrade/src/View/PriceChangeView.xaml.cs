/*
 * Dialog code-behind for changing an order's price or amount, backed by one static view model that
 * every instance binds as its DataContext. The order-taking constructors create that model only
 * when PriceChangeModel.GetInstance() returns null, and setInfo later reloads it with a new order.
 * The OK button runs the model's command and then closes the window.
 */
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Common;
namespace Prironor.Plugin.Trade.View
{
    public partial class PriceChangeView :HsWindow
    {
        /// <summary>
        /// Static, so every window instance and every setInfo call act on the same model.
        /// </summary>
        static PriceChangeModel viewModel;
        public PriceChangeView()
        {
            InitializeComponent();
            DataContext = viewModel;
        }
        public PriceChangeView(RspQryOrder selectOrder, Double newprice)
        {
            InitializeComponent();
            // When GetInstance is not null, the field keeps its earlier model and this order and
            // price are not applied.
            if (PriceChangeModel.GetInstance() == null)
            {
                viewModel = new PriceChangeModel(selectOrder, newprice);
                viewModel.Settick(selectOrder.EntrustCode,selectOrder.ExchangeType);
            }
            DataContext = viewModel;
        }
        public PriceChangeView(RspQryOrder selectOrder, int newAmount)
        {
            InitializeComponent();
            if (PriceChangeModel.GetInstance() == null)
            {
                viewModel = new PriceChangeModel(selectOrder, newAmount);
                viewModel.Settick(selectOrder.EntrustCode, selectOrder.ExchangeType);
            }
            DataContext = viewModel;
        }
       
        /// <summary>
        /// Needs a model created earlier, since it calls straight into the static field.
        /// </summary>
        public void setInfo(RspQryOrder selectOrder, Double newprice)
        {
            viewModel.SetOrderInfo(selectOrder, newprice);
            viewModel.Settick(selectOrder.EntrustCode, selectOrder.ExchangeType);
        }
        public void setInfo(RspQryOrder selectOrder, int newAmount)
        {
            viewModel.SetOrderInfo(selectOrder, newAmount);
            viewModel.Settick(selectOrder.EntrustCode, selectOrder.ExchangeType);
        }
       
        public void OtherVmAction()
        {
            viewModel.OtherAction.Execute(null);
        }

        private void PriceChangeView_Closed(object c, EventArgs e)
        {
            Owner?.Focus();
        }

        private void Sure_Click(object c, RoutedEventArgs e)
        {
            // The command runs before Close, and Close happens only if the window is still active.
            viewModel.BtnokCommand.Execute(null);
            if (IsActive)
            {
                Close();
            }
        }

        private void Cancel_Click(object c, RoutedEventArgs e)
        {
            if (IsActive)
            {
                Close();
            }
        }

        private void priceCount_LostFocus(object c, RoutedEventArgs e)
        {
            var numeric =c as HsNumericUpDown;
            // Returning on a zero Interval avoids a decimal division by zero below.
            if (numeric == null || (numeric.Value == null || (numeric.Interval == 0))) return;
            Double step = (Double)numeric.Interval;
            Decimal? value = numeric.Value;
            Decimal interval = numeric.Interval;
            // With Value 10.37 and Interval 0.05, 207.4 rounds to 207, giving 10.35; Math.Round
            // rounds halves to even, so 2.5 steps become 2.
            double? d = (Double)((Decimal)(value / interval));
            Double? rounded = (Double)(Math.Round((Double)d, 0) * step);
            
            numeric.Value=(decimal)rounded;
        }
    }
}
