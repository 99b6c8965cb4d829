using System.Windows.Controls;
using HSUCF.WPF.Core;
using Prironor.Plugin.Fund.ViewModel;

namespace Prironor.Plugin.Fund.View
{
    /// <summary>
    /// 结汇
    /// </summary>
    public partial class ExchangeRateView : PluginBase
    {
        private readonly ExchangeRateVM _viewModel;

        public ExchangeRateView()
        {
            _viewModel = new ExchangeRateVM();
            this.DataContext = _viewModel;
            InitializeComponent();

            Loaded += (s, e) => _viewModel.LoadedCommand.Execute(null);
            // 面板关闭时才取消订阅：停靠的标签切换也会触发 Unloaded
            PluginClosed += (s, e) => _viewModel.UnLoadedCommand.Execute(null);
        }

        private void cbUser_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                _viewModel.SwitchFundAccountCommand.Execute(cbUser.SelectedItem);
            }
        }
    }
}
