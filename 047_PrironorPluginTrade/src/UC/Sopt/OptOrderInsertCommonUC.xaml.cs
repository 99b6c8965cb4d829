/*
 * Builds the control's XAML tree and then gives it a newly created OrderInsertCommonVM as its
 * DataContext, so each instance binds to its own view model.
 */
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC.Sopt
{
    /// <summary>
    /// OptOrderInsertCommonUC.xaml 的交互逻辑
    /// </summary>
    public partial class OptOrderInsertCommonUC : UserControl
    {
        public OptOrderInsertCommonUC()
        {
            InitializeComponent();
            OrderInsertCommonVM vm = new OrderInsertCommonVM();
            this.DataContext = vm;
        }
    }
}
