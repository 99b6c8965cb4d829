/*
 * Code-behind for the combination-trade view. It follows the same pattern as the arbitrage view:
 * create the view model, initialize the XAML, configure the named Comb control and set
 * DataContext. Loaded handlers apply the BlackGlass theme and then call ReAddAccount, so the
 * account is announced again each time the view loads.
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
    /// OptionCombTradeView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionCombTradeView
    {
        private OptionCombTradeViewModel _viewModel;

        public OptionCombTradeView()
        {
            Init();

            this.DataContext = _viewModel;
            Loaded += (s, e) =>
            {
                //解决 引用类库中的 皮肤样式没有作用到本窗口 的问题               
                DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "BlackGlass";
            };
            Loaded += new RoutedEventHandler(OptionCombTradeView_Loaded);

        }

        /// <summary>
        /// The as-cast gives null if DataContext was swapped for another type; both checks then
        /// skip the call and nothing is raised.
        /// </summary>
        void OptionCombTradeView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                OptionCombTradeViewModel model = this.DataContext as OptionCombTradeViewModel;
                if (model != null)
                {
                    model.ReAddAccount();
                }
            }
        }

        private void Init()
        {
            _viewModel = new OptionCombTradeViewModel();

            InitializeComponent();

            // Comb exists only after InitializeComponent, so these lines must stay after that
            // call; otherwise Comb would still be null.
            Comb.MessageBox = Prironor.Plugins.OptionStrategy.Converts.MTMessageBoxAdapter.GetInstance();

            Comb.WindowType = typeof(HSUCF.WPF.Controls.HsWindow);
        }
    }
}
