/*
 * Connects the view to a newly created view model through DataContext and sets the
 * application-wide DevExpress theme when the view is loaded.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionVolatilitySmile.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionVolatilitySmileView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionVolatilitySmileView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionVolatilitySmileViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionVolatilitySmileView()
        {
            // Each view instance creates its own view model, so two open copies of this view never
            // share a view model instance.
            this._mViewModel = new OptionVolatilitySmileViewModel();
            DataContext = this._mViewModel;
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
