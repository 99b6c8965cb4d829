/*
 * Code-behind for the risk-manager view. Init creates an OptionRiskManagerViewModel, loads the
 * XAML, and gives the named Risk control a message-box adapter and a window type to open. The view
 * model becomes DataContext. On each Loaded event the BlackGlass theme is set and the view model's
 * ReAddAccount announces the current account again.
 */
using System.Windows;
using System.Windows.Controls;
using HSQC.DataCenter;
using Prironor.Plugin.OptionStrategy.ViewModel;
using Prironor.Business.Core.Services;
using Prironor.Plugins.OptionStrategy.Converts;

namespace Prironor.Plugin.OptionStrategy.View
{
    /// <summary>
    /// OptionRiskManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionRiskManagerView
    {
        private OptionRiskManagerViewModel _viewModel;

        public OptionRiskManagerView()
        {
            Init();

            this.DataContext = _viewModel;
            Loaded += (s, e) =>
                          {
                              //解决 引用类库中的 皮肤样式没有作用到本窗口 的问题               
                              DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "BlackGlass";
                          };
            Loaded += new RoutedEventHandler(OptionRiskManagerView_Loaded);

        }

        /// <summary>
        /// This runs on every Loaded event, not just the first, so the account announcement repeats
        /// whenever the view is loaded again. It is skipped when DataContext is not an
        /// OptionRiskManagerViewModel.
        /// </summary>
        void OptionRiskManagerView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                OptionRiskManagerViewModel model = this.DataContext as OptionRiskManagerViewModel;
                if (model != null)
                {
                    model.ReAddAccount();
                }
            }
        }

        private void Init()
        {
            _viewModel = new OptionRiskManagerViewModel();

            InitializeComponent();

            // Risk is a named XAML element that InitializeComponent creates, so this setup has to
            // come after that call.
            Risk.MessageBox = Prironor.Plugins.OptionStrategy.Converts.MTMessageBoxAdapter.GetInstance();

            Risk.WindowType = typeof(HSUCF.WPF.Controls.HsWindow);
        }
    }
}
