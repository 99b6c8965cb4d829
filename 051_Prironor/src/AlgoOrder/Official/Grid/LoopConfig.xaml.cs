/*
 * Shows a loop order's settings in a WPF control whose XAML bindings read from the order passed
 * in.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// LoopConfig.xaml 的交互逻辑
    /// </summary>
    public partial class LoopConfig : UserControl
    {
        public LoopConfig(LoopOrder loopOrder)
        {
            InitializeComponent();
            // Binding paths in the XAML resolve against this order object.
            DataContext = loopOrder;
        }
    }
}
