/*
 * Price panel bound to a new PriceInfoComponentViewModel. Pressing anywhere in it notifies the
 * quick-order panel, and clicking the border toggles the test section and its arrow glyph.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    public partial class PriceInfoComponent : UserControl
    {
        
        private readonly PriceInfoComponentViewModel priceInfoComponentViewModel;

        public PriceInfoComponent()
        {
            InitializeComponent();
            priceInfoComponentViewModel = new PriceInfoComponentViewModel();
            DataContext = priceInfoComponentViewModel;
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The preview event tunnels, so this runs before child controls handle the press. The
            // target id matches PlaceOrderLightlyComponent.currentHandleId, whose handler
            // refocuses its collapsed text box.
            UcfContext.EventAggregator.Publish("", false, null, "PlaceOrderLightlyComponent");
        }

        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A Hidden section matches neither branch, so a click then changes nothing.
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
