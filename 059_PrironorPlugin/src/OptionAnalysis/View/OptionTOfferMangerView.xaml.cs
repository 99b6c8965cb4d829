/*
 * Wires the view to a fresh view model through DataContext and sets the application-wide
 * DevExpress theme in a Loaded handler.
 */
using System.Windows;
using DevExpress.Xpf.Core;
using Prironor.Plugin.OptionTOfferManger.ViewModel;

namespace Prironor.Plugin.OptionAnalysis.View
{
    /// <summary>
    ///     OptionTOfferMangerView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionTOfferMangerView
    {
        #region 字段

        /// <summary>
        ///     视图模型
        /// </summary>
        private OptionTOfferMangerViewModel _mViewModel;

        #endregion

        #region 构造函数

        /// <summary>
        ///     构造函数
        /// </summary>
        public OptionTOfferMangerView()
        {
            this._mViewModel = new OptionTOfferMangerViewModel();
            DataContext = this._mViewModel;
            // The theme is a static, application-wide setting, so loading this view changes the
            // look of every DevExpress control, not only its own.
            Loaded += (s, e) => { ThemeManager.ApplicationThemeName = "MetropolisLight"; };
            InitializeComponent();
        }

        #endregion
    }
}
