/*
 * Builds the view's own view model, makes it the data context for the XAML bindings, and switches
 * the application-wide DevExpress theme once the view loads.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.HistoryImpliedVolatilityCorrelation.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     HistoryImpliedVolatilityCorrelationView.xaml 的交互逻辑
    /// </summary>
    public partial class HistoryImpliedVolatilityCorrelationView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private HistoryImpliedVolatilityCorrelationViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public HistoryImpliedVolatilityCorrelationView()
        {
            this._mViewModel = new HistoryImpliedVolatilityCorrelationViewModel();
            // This is set before InitializeComponent, so every element it creates inherits this
            // view model as its data context.
            DataContext = this._mViewModel;
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
