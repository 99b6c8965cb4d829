/*
 * Shows a quote panel whose view model is created per control and set as its DataContext, with
 * SetCurrentCode changing the instrument it follows.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Cmd;
using Prironor.Business.Core;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// UCFiveQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class UCFiveQuotes : UserControl
    {
        private FiveQuotesVm Vm;

        public UCFiveQuotes()
        {
            Vm = new FiveQuotesVm();

            InitializeComponent();

            this.DataContext = Vm;
        }

        public void SetCurrentCode(RspQryHQSnapshot code)
        {
            // Passes the snapshot straight to the view model, which the bound view reflects.
            Vm.CurCode = code;
        }
    }
}
