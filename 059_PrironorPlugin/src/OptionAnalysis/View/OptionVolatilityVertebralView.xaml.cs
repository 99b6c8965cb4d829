/*
 * Opens a window bound to a new vertebral view model, then sets the application-wide DevExpress
 * theme once the window has loaded.
 */
namespace Prironor.Plugin.OptionAnalysis.View
{
    using System.Windows.Markup;
    using DevExpress.Xpf.Core;
    using HSQC.OptionVolatilityVertebral;
    using HSUCF.WPF.Controls;
    using Prironor.Plugin.OptionVolatilityVertebral.ViewModel;



    /// <summary>
    /// OptionVolatilityVertebralView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionVolatilityVertebralView : HsWindow
    {
        #region fields

        private OptionVolatilityVertebralViewModel viewModel;

        #endregion


        #region Public Functions

        public OptionVolatilityVertebralView()
        {
            this.viewModel = new OptionVolatilityVertebralViewModel();
            // Assigned before InitializeComponent so that the bindings built from the XAML already
            // see this view model.
            this.DataContext = this.viewModel;
            this.Loaded += (s, e) =>
                           {
                               // Runs on every Loaded event and changes the theme for all
                               // DevExpress controls in the process.
                               ThemeManager.ApplicationThemeName = "BlackGlassBlue";
                           };
            this.InitializeComponent();
        }

        #endregion
    }
}
