/*
 * Pairs the view with a new view model of its own. On load, it sets the DevExpress theme, which
 * applies to the whole application and not just this view.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionCompositeBuildMonitor.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionCompositeBuildMonitorView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionCompositeBuildMonitorView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionCompositeBuildMonitorViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionCompositeBuildMonitorView()
        {
            this._mViewModel = new OptionCompositeBuildMonitorViewModel();
            DataContext = this._mViewModel;
            // Loaded can fire again when the view re-enters the visual tree, so the theme is
            // re-applied each time.
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
