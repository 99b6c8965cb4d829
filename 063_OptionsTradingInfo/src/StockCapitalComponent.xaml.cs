/*
 * Stock capital panel whose data context is a StockPriceInfoComponentViewModel, with each instance
 * creating its own. A press anywhere notifies the quick-order panel, and a border click toggles
 * the test section.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    public partial class StockCapitalComponent : UserControl
    {
        
        private readonly StockPriceInfoComponentViewModel stockPriceInfoComponentViewModel;

        public StockCapitalComponent()
        {
            InitializeComponent();
            stockPriceInfoComponentViewModel = new StockPriceInfoComponentViewModel();
            DataContext = stockPriceInfoComponentViewModel;
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // This tunnelling preview handler runs before child controls see the press. The id is
            // the one PlaceOrderLightlyComponent subscribes under.
            UcfContext.EventAggregator.Publish("", false, null, "PlaceOrderLightlyComponent");
        }

        private void Border_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The arrow shows ">" when the section is collapsed and "<" when it is expanded; a
            // Hidden section is left untouched.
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
