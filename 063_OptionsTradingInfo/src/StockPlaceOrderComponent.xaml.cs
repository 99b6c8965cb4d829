/*
 * Stock order panel that subscribes itself to the event aggregator under currentHandleId and binds
 * to a new StockPlaceOrderComponentViewModel, which it also exposes through a public field.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 股票下单页面
    /// </summary>
    public partial class StockPlaceOrderComponent : UserControl
    {
        public static readonly string currentHandleId = "StockPlaceOrderComponent";

        /// <summary>
        /// This field is public and not readonly, so outside code can replace it. Replacing it does
        /// not update DataContext, which keeps the original instance.
        /// </summary>
        public StockPlaceOrderComponentViewModel StockPlaceOrderComponentViewModel;

        public StockPlaceOrderComponent()
        {
            InitializeComponent();
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            StockPlaceOrderComponentViewModel = new StockPlaceOrderComponentViewModel();
            DataContext = StockPlaceOrderComponentViewModel;
        }

        private void FillAllQuantity_Click(object sender, RoutedEventArgs e)
        {
        }

        private void FillThirtyQuantity_Click(object sender, RoutedEventArgs e)
        {
        }

        private void FillHalfQuantity_Click(object sender, RoutedEventArgs e)
        {
        }

        private void FillSeventyQuantity_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
