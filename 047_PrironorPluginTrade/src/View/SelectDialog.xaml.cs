/*
 * Dialog window whose OK and Cancel handlers set DialogResult, which closes a window opened with
 * ShowDialog and returns true or false. Each edit of the filter box passes its text to the view
 * model's filter command.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Interaction logic for SelectDialog.xaml
    /// </summary>
    public partial class SelectDialog : HsWindow
    {
        public SelectDialog()
        {
            InitializeComponent();
        }

        void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Nothing happens when DataContext is not a SelectDialogVM.
            if (DataContext is SelectDialogVM vm)
            {
                vm.FilterChangedCmd.Execute(txtFilter.Text);
            }
        }
    }
}
