/*
 * Creates one view model per view instance and exposes it through DataContext for the XAML
 * bindings. It also applies a fixed DevExpress theme name when the view is loaded.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionAnalysisControl.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionProbabilityCalculatorControlView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionProbabilityCalculatorControlView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionProbabilityCalculatorControlViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionProbabilityCalculatorControlView()
        {
            // The field and DataContext hold the same instance, which gives the code-behind a
            // typed reference to the object the bindings read.
            this._mViewModel = new OptionProbabilityCalculatorControlViewModel();
            DataContext = this._mViewModel;
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
