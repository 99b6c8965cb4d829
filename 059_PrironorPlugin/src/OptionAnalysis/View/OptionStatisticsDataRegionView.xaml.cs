/*
 * Gives each new view its own view model as data context. Once the view is loaded, it sets the
 * application's DevExpress theme by name.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionAnalysisControl.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionStatisticsDataRegionView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionStatisticsDataRegionView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionStatisticsDataRegionViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionStatisticsDataRegionView()
        {
            this._mViewModel = new OptionStatisticsDataRegionViewModel();
            // This is assigned ahead of InitializeComponent, so the controls it builds resolve
            // their bindings against this view model from the start.
            DataContext = this._mViewModel;
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
