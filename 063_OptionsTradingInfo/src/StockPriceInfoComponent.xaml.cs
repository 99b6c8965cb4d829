/*
 * Stock quote panel bound to a new StockPriceInfoComponentViewModel. A press anywhere notifies the
 * quick-order panel, and clicking the border shows or hides the test section and flips the arrow
 * glyph.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    public partial class StockPriceInfoComponent : UserControl
    {
        
        private readonly StockPriceInfoComponentViewModel stockPriceInfoComponentViewModel;

        public StockPriceInfoComponent()
        {
            InitializeComponent();
            stockPriceInfoComponentViewModel = new StockPriceInfoComponentViewModel();
            DataContext = stockPriceInfoComponentViewModel;
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The message is published on the tunnelling preview event, so it fires even when a
            // child control handles the press. The id is PlaceOrderLightlyComponent's, whose
            // handler refocuses its collapsed text box.
            UcfContext.EventAggregator.Publish("", false, null, "PlaceOrderLightlyComponent");
        }

        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Only Visible and Collapsed are toggled; a Hidden section stays as it is.
            if (test.Visibility == System.Windows.Visibility.Visible)
            {
                test.Visibility = System.Windows.Visibility.Collapsed;
                ArrowIcon.Text = ">";
            }
            else if (test.Visibility == System.Windows.Visibility.Collapsed)
            {
                test.Visibility = System.Windows.Visibility.Visible;
                ArrowIcon.Text = "<";
            }
        }
    }
}
