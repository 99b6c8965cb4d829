/*
 * Window bound to the shared FileTraceVM instance, which it loads on construction. Closing is
 * cancelled: sync is stopped, settings are saved and the window is hidden, so the same window and
 * VM can be shown again.
 */
using System.Windows;
using Prironor.Plugin.Trade.ViewModel;
using HSUCF.WPF.Controls;
using System.ComponentModel;

namespace Prironor.Plugin.Trade.View
{
    public partial class FileTraceView : HsWindow
    {
        public FileTraceView()
        {
            InitializeComponent();

            DataContext = FileTraceVM.GetInstance();          
            FileTraceVM.GetInstance().Load();
        }

        /// <summary>
        /// Shows or hides the settings panel, and the button caption follows its state.
        /// </summary>
        private void btnSetup_Click(object sender, RoutedEventArgs e)
        {
            if (tSetting.Visibility == Visibility.Collapsed)
            {
                bp.Content = "Up";
                tSetting.Visibility = Visibility.Visible;
            }
            else
            {
                bp.Content = "Set";
                tSetting.Visibility = Visibility.Collapsed;
            }
        }

        private void FileTrace_Loaded(object sender, RoutedEventArgs e)
        {
          
        }

        private void FileTrace_Closing(object sender, CancelEventArgs e)
        {
            //存储设置
            if (Owner != null)
                Owner.Focus();
            FileTraceVM.GetInstance().StopSync();

            FileTraceVM.GetInstance().Save();

            this.Hide();
            // Cancelling keeps the window alive, since a closed WPF window cannot be shown again.
            e.Cancel = true;           
           
        }
    }
}
