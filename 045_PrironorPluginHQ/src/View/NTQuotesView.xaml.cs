/*
 * Plugin view derived from PluginBase whose code-behind does nothing beyond loading its XAML
 * markup.
 */
using HSUCF.WPF.Core;
using Prironor.Common.Public;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// NTQuotesView.xaml 的交互逻辑
    /// </summary>
    public partial class NTQuotesView : PluginBase
    {
        public NTQuotesView()
        {
            InitializeComponent();
        }
    }
}
