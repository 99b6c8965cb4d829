/*
 * Hosts a quote panel whose radio-button handlers keep the view model's TQuoteIndex and the tab
 * control's selected page in step, each handler pairing one index value with one fixed tab
 * position (quote 0, info 1, risk 2, merge-sub 3). The config button opens the risk settings
 * window through PBoxContext.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.HQ.ViewModel;
using Prironor.Plugin.HQ.Model;
using Prironor.Common.Public;
using System.Windows.Interop;
using Prironor.CustomControls;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// NTQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class NTQuotes : UserControl
    {
        private NTQuotesVm _vm;

        public NTQuotes()
        {
            InitializeComponent();
            // The control creates its own view model, so bindings in its XAML resolve against this
            // instance and not an inherited DataContext.
            _vm = new NTQuotesVm();
            this.DataContext = _vm;
        }

        private void rdbQuote_Click(object sender, RoutedEventArgs e)
        {
            _vm.TQuoteIndex = TQuoteIndex.INDEX_QUOTE;
            tbControl.SelectedIndex = 0;
        }

        private void rdbInfo_Click(object sender, RoutedEventArgs e)
        {
            _vm.TQuoteIndex = TQuoteIndex.INDEX_INDEX;
            tbControl.SelectedIndex = 1;
        }

        private void rdbRisk_Click(object sender, RoutedEventArgs e)
        {
            _vm.TQuoteIndex = TQuoteIndex.INDEX_RISK;
            tbControl.SelectedIndex = 2;
        }

        private void rdb_MergeSub_Click(object sender, RoutedEventArgs e)
        {
            _vm.TQuoteIndex = TQuoteIndex.INDEX_INFO;
            tbControl.SelectedIndex = 3;
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            PBoxContext.ShowRiskConfigWnd();
        }
    }
}
