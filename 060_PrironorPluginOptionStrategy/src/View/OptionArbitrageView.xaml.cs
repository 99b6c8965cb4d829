/*
 * Code-behind for the arbitrage view. It creates an OptionArbitrageViewModel, sets up the named
 * Arbitrage control with a message-box adapter and a window type, and uses the view model as
 * DataContext. On each Loaded event it resets the DevExpress theme, and the second handler asks
 * the view model to announce the current account again.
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
    /// OptionArbitrageView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionArbitrageView
    {
        private OptionArbitrageViewModel _viewModel;

        public OptionArbitrageView()
        {
            Init();      
      
            this.DataContext = _viewModel;

            Loaded += (s, e) =>
                {
                    //解决 引用类库中的 皮肤样式没有作用到本窗口 的问题               
                    DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "BlackGlass";
                };
            Loaded += new RoutedEventHandler(OptionArbitrageView_Loaded);


        }

        /// <summary>
        /// Does nothing when DataContext is null or holds something other than an
        /// OptionArbitrageViewModel. Otherwise ReAddAccount raises the account again through the
        /// view model's component helper.
        /// </summary>
        void OptionArbitrageView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                OptionArbitrageViewModel model = this.DataContext as OptionArbitrageViewModel;
                if (model != null)
                {
                    model.ReAddAccount();
                }
            }
        }

        private void Init()
        {
            _viewModel = new OptionArbitrageViewModel();

            InitializeComponent();

            // Arbitrage is an element declared in XAML, so these assignments only work after
            // InitializeComponent has created it.
            Arbitrage.MessageBox = Prironor.Plugins.OptionStrategy.Converts.MTMessageBoxAdapter.GetInstance();

            Arbitrage.WindowType = typeof(HSUCF.WPF.Controls.HsWindow);
        }
    }
}
