/*
 * Code-behind that binds the view to an OrderInsertBAndSVM taken from MtObjectLocator. Numeric
 * inputs are reset to zero when they become disabled. Two separate groups of radio buttons each
 * write a character code into the view model: EntrustKp for the first group and EntrustKp1 for the
 * second.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// OrderInsertBAndSUC.xaml 的交互逻辑
    /// </summary>
    public partial class OrderInsertBAndSUC : UserControl
    {
        // 页面逻辑
        OrderInsertBAndSVM viewModel;
        public OrderInsertBAndSUC()
        {
            viewModel = MtObjectLocator.GetOrDefault<OrderInsertBAndSVM>();
            InitializeComponent();
            DataContext = viewModel;
        }

        /// <summary>
        /// Shared handler for HsNumericUpDown controls; a control turning disabled has its value
        /// cleared to 0, so disabled fields always hold zero.
        /// </summary>
        private void HsNumericUpDown_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var numeric = sender as HSUCF.WPF.Controls.HsNumericUpDown;
            if (numeric != null && !numeric.IsEnabled)
            {
                numeric.Value = 0;
            }
        }

        private void RbEntrustKp_Checked(object sender, RoutedEventArgs e)
        {
            // Reads all three buttons of the group rather than the sender, so the first checked
            // one in this order sets the code '1', '2' or '4'.
            if (rbOpen.IsChecked == true)
            {
                viewModel.EntrustKp = '1';
            }
            else if (rbClose.IsChecked == true)
            {
                viewModel.EntrustKp = '2';
            }
            else if (rbCloseToday.IsChecked == true)
            {
                viewModel.EntrustKp = '4';
            }
        }

        private void RbEntrustKp1_Checked(object sender, RoutedEventArgs e)
        {
            // Same mapping for the second group, kept in its own property.
            if (rbOpen1.IsChecked == true)
            {
                viewModel.EntrustKp1 = '1';
            }
            else if (rbClose1.IsChecked == true)
            {
                viewModel.EntrustKp1 = '2';
            }
            else if (rbCloseToday1.IsChecked == true)
            {
                viewModel.EntrustKp1 = '4';
            }
        }
    }
}
