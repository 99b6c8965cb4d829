/*
 * A window whose content comes from its XAML. The code-behind only initializes it.
 */
using HSUCF.WPF.Controls;
using Prironor.DataModel.Common;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.OptComb.View
{
    /// <summary>
    /// FutuCombView.xaml 的交互逻辑
    /// </summary>
    public partial class FutuCombView : HsWindow
    {
        public FutuCombView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both handlers are empty, so tab changes and loading add no behaviour in code.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
