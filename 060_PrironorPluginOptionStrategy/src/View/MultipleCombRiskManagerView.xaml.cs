/*
 * Code-behind that builds its own MultipleCombRiskManagerViewModel and sets it as DataContext
 * before InitializeComponent, then again afterwards. On each Loaded event it sets the
 * application-wide DevExpress theme name to BlackGlass, so styles from referenced libraries also
 * reach this window.
 */
using System.Windows;
using System.Windows.Controls;
using HSQC.DataCenter;
using Prironor.Plugin.MultipleCombRiskManager.ViewModel;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.OptionStrategy.View
{
    /// <summary>
    /// MultipleCombRiskManagerView.xaml 的交互逻辑
    /// </summary>
    public partial class MultipleCombRiskManagerView
    {
        private MultipleCombRiskManagerViewModel _viewModel;

        public MultipleCombRiskManagerView()
        {
            Init();

            this.DataContext = _viewModel;
            Loaded += (s, e) =>
                          {
                              //解决 引用类库中的 皮肤样式没有作用到本窗口 的问题               
                              DevExpress.Xpf.Core.ThemeManager.ApplicationThemeName = "BlackGlass";
                          };

        }

        private void Init()
        {            
            _viewModel = new MultipleCombRiskManagerViewModel();

            this.DataContext = _viewModel;
            // DataContext is already set when the XAML is parsed, so bindings find the view model
            // as soon as they are created.
            InitializeComponent();
        }
    }
}
