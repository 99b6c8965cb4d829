/*
 * Quick-order panel that binds to its own view model and subscribes to the event aggregator under
 * currentHandleId, so any message sent to that id moves focus to CollapsedTextbox. Double-clicking
 * the panel and leaving that text box both publish to the view model's handle id. The covered and
 * FOK check boxes open modal explanation windows, and the covered one also disables the buy button
 * while it is checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 快捷交易组件
    /// </summary>
    public partial class PlaceOrderLightlyComponent : UserControl, IHandle<string>
    {
        /// <summary>
        /// The price and capital panels publish to this same literal id when they are pressed.
        /// </summary>
        public static readonly string currentHandleId = "PlaceOrderLightlyComponent";
        private readonly PlaceOrderLightlyComponentViewModel placeOrderLightlyComponentViewModel;

        public PlaceOrderLightlyComponent()
        {
            InitializeComponent();
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            placeOrderLightlyComponentViewModel = new PlaceOrderLightlyComponentViewModel();
            DataContext = placeOrderLightlyComponentViewModel;
        }

        private void UserControl_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // 发布事件，为了隐藏其他交易盘口，如果有其他交易盘口是展开的话
            UcfContext.EventAggregator.Publish("", false, currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);

            // Canvas1 is collapsed only when it is visible. Focus then moves to CollapsedTextbox,
            // and when that box later loses focus, the panel publishes again.
            if (Canvas1.Visibility == Visibility.Visible)
            {
                Canvas1.Visibility = Visibility.Collapsed;
                CollapsedTextbox.Focus();
            }
        }

        public void MsgHandle(string value, string srcHandleID = null)
        {
            // The message content and the source are ignored; every delivery just refocuses the
            // collapsed text box.
            CollapsedTextbox.Focus();
        }

        private void CollapsedTextbox_LostFocus(object sender, RoutedEventArgs e)
        {
            //发布事件，为了隐藏其他交易盘口，如果有其他交易盘口是展开的话
            UcfContext.EventAggregator.Publish("", false, currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);
        }
        private void CoveredChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button is disabled before the dialog opens, and ShowDialog blocks until the tips
            // window closes.
            BuyInButton.IsEnabled = false;
            var tipsWindow = new CoveredTipsWindow();
            tipsWindow.ShowDialog();

        }

        private void CoveredUnChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            BuyInButton.IsEnabled = true;

        }

        private void FokChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var tipsWindow = new FokTipsWindow();
            tipsWindow.ShowDialog();
        }
        private void HsTextBox_TargetUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {

        }

    }
}
