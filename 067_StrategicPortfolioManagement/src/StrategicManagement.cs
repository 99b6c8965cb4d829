using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 策略组合管理: the strategies of the option account with the buttons that open their
    /// one-click buy and close windows and their delta hedge.
    /// </summary>
    public class StrategicManagement : PluginBase
    {
        public StrategicManagement()
        {
            PluginTitle = "策略组合管理";
            StrategicManagementViewModel viewModel = new StrategicManagementViewModel();
            DataContext = viewModel;

            var grid = new DataGrid { AutoGenerateColumns = false, IsReadOnly = true, Margin = new Thickness(0, 6, 0, 0) };
            grid.Columns.Add(new DataGridTextColumn { Header = "策略编号", Binding = new Binding("StrategicNo") });
            grid.Columns.Add(new DataGridTextColumn { Header = "策略名称", Binding = new Binding("StrategicName") });
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("StrategicModels"));
            grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty, new Binding("SelectedStrategicModel") { Mode = BindingMode.TwoWay });

            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            buttons.Children.Add(new Button { Content = "一键买入", Width = 80, Command = viewModel.FillCommand });
            buttons.Children.Add(new Button { Content = "一键平仓", Width = 80, Margin = new Thickness(6, 0, 0, 0), Command = viewModel.PutCommand });
            buttons.Children.Add(new Button { Content = "Delta对冲", Width = 80, Margin = new Thickness(6, 0, 0, 0), Command = viewModel.DeltaHedgeCommand });
            var refresh = new Button { Content = "刷新", Width = 60, Margin = new Thickness(6, 0, 0, 0) };
            refresh.Click += (s, e) => viewModel.Load();
            buttons.Children.Add(refresh);

            var panel = new DockPanel { Margin = new Thickness(6) };
            DockPanel.SetDock(buttons, Dock.Top);
            panel.Children.Add(buttons);
            panel.Children.Add(grid);
            Content = panel;
            Loaded += (s, e) => viewModel.LoadedCommand.Execute(null);
        }
    }
}
