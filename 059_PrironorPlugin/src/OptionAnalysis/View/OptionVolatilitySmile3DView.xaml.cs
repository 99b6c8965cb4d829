/*
 * Constructs a dedicated view model for the view and sets it as the data context for the XAML. It
 * applies the application's DevExpress theme after loading.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionVolatilitySmile3D.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionVolatilitySmile3DView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionVolatilitySmile3DView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionVolatilitySmile3DViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionVolatilitySmile3DView()
        {
            this._mViewModel = new OptionVolatilitySmile3DViewModel();
            DataContext = this._mViewModel;
            // The lambda runs on each Loaded event, so the theme is set again every time the view
            // is attached to the visual tree.
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
