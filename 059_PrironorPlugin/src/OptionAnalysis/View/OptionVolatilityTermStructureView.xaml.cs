/*
 * Opens a window bound to a new term-structure view model and, once the window has loaded, sets
 * the DevExpress theme for the whole application.
 */
namespace Prironor.Plugin.OptionAnalysis.View
{
    using System.Windows.Markup;
    using DevExpress.Xpf.Core;
    using HSQC.OptionVolatilityTermStructure;
    using HSUCF.WPF.Controls;
    using Prironor.Plugin.OptionVolatilityTermStructure.ViewModel;



    /// <summary>
    /// OptionVolatilityTermStructureView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionVolatilityTermStructureView : HsWindow
    {
        #region fields

        private OptionVolatilityTermStructureViewModel viewModel;

        #endregion


        #region Public Functions

        public OptionVolatilityTermStructureView()
        {
            this.viewModel = new OptionVolatilityTermStructureViewModel();
            // Assigned before InitializeComponent so that the bindings declared in the XAML
            // resolve against this view model as they are created.
            this.DataContext = this.viewModel;
            this.Loaded += (s, e) =>
                           {
                               // This is a static setting, so it restyles every DevExpress control
                               // in the application, not only this window.
                               ThemeManager.ApplicationThemeName = "BlackGlassBlue";
                           };
            this.InitializeComponent();
        }

        #endregion
    }
}
