using HSUCF.WPF.Controls;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Shows, read-only, the strategy code a recorded back-test ran with.
    /// </summary>
    public partial class BacktestRecordContentWindow : HsWindow
    {
        public BacktestRecordContentWindow(string strategyContent)
        {
            InitializeComponent();
            contentTextBox.Text = strategyContent ?? string.Empty;
        }
    }
}
