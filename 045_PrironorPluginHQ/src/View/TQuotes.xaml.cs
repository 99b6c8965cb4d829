/*
 * Quote control that creates its own view model, passes it the three quote grids from the XAML,
 * and then sets it as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.HQ.ViewModel;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// TQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class TQuotes : UserControl
    {
        public TQuotes()
        {
            InitializeComponent();
            TQuotesVm vm = new TQuotesVm();
            vm.AllUpDownGridInit(upOptionQuoteGrid,midQuoteGrid,downOptionQuoteGrid);
            this.DataContext = vm;
        }
    }
}
