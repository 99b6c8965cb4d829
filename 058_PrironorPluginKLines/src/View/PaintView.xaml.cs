/*
 * Window that loads its XAML and sets a new PaintVM as data context, giving its buttons PaintVM's
 * command.
 */
using HSUCF.WPF.Controls;
using Prironor.Plugin.KLines.Mode;

namespace Prironor.Plugin.KLines.View
{
    /// <summary>
    /// PaintView.xaml 的交互逻辑
    /// </summary>
    public partial class PaintView : HsWindow
    {
        public PaintView()
        {
            this.InitializeComponent();

            DataContext = new PaintVM();
        }
    }
}
