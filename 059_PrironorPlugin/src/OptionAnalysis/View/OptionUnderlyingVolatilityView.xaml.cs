/*
 * Creates the view model this view binds to and makes it the data context. It selects the
 * DevExpress theme for the whole application whenever the view loads.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionUnderlyingVolatility.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionUnderlyingVolatilityView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionUnderlyingVolatilityView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionUnderlyingVolatilityViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionUnderlyingVolatilityView()
        {
            this._mViewModel = new OptionUnderlyingVolatilityViewModel();
            // This is assigned before the XAML is loaded, so child elements inherit this data
            // context as soon as they exist.
            DataContext = this._mViewModel;
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
