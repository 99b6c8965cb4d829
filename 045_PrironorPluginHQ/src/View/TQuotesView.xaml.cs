/*
 * Plugin view derived from PluginBase whose code-behind only loads the XAML markup.
 */
using HSUCF.WPF.Core;
using Prironor.Common.Public;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// TQuotesView.xaml 的交互逻辑
    /// </summary>
    public partial class TQuotesView : PluginBase
    {

        public TQuotesView()
        {
            InitializeComponent();
        }

    }
}
