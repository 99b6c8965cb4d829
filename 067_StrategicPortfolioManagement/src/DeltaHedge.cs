using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Delta hedge of a strategy: while started, every five seconds the strategy delta is worked
    /// out from the quotes, and when it has left the band around the goal the chosen contract is
    /// traded back towards it (DeltaHedgeViewModel). Its log is shown below.
    /// </summary>
    public class DeltaHedge : HsWindow, IHandle<LogModel>
    {
        private readonly DeltaHedgeViewModel viewModel;

        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };

        private readonly ObservableCollection<LogModel> logs = new ObservableCollection<LogModel>();

        public DeltaHedge(StrategicModel strategicModel)
        {
            viewModel = new DeltaHedgeViewModel
            {
                csWindow = this,
                CurrentStrategicModel = strategicModel,
                deltaHedgeCsId = "DeltaHedge_" + strategicModel.StrategicNo,
                deltaHedgeMiniId = "DeltaHedgeMini_" + strategicModel.StrategicNo,
                CurrentGreekDataModel = new GreekDataModel
                {
                    CurrentPageModel = new DeltaHedgePageModel
                    {
                        ForwardTolerateBoundary = 1,
                        ReverseTolerateBoundary = 1,
                        Tolerability = CommonFields.ReadConfig("Tolerability")
                    }
                }
            };
            viewModel.LoadedCommand.Execute(null);
            DataContext = viewModel;
            UcfContext.EventAggregator.Subscribe(this, viewModel.deltaHedgeCsId);
            Title = "Delta对冲 - " + strategicModel.StrategicName;
            Width = 460;
            Height = 420;

            var contracts = new ComboBox { Margin = new Thickness(0, 2, 0, 2) };
            contracts.ItemsSource = strategicModel.OpenInterests.Where(l => !l.IsTotalRow && !l.IsBlankRow)
                .SelectMany(l => new[] { l.FuturesContractCode, l.CategoryCode }).Where(c => !string.IsNullOrEmpty(c)).Distinct().ToList();
            contracts.SelectionChanged += (s, e) => ChooseContract(contracts.SelectedItem as string);
            contracts.SelectedIndex = 0;
            var orderTypes = new ComboBox { DisplayMemberPath = "OrderTypeName", Margin = new Thickness(0, 2, 0, 2) };
            orderTypes.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("OrderTypeModels"));
            orderTypes.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedOrderTypeModel") { Mode = BindingMode.TwoWay });
            var trace = new CheckBox { Content = "追单", Margin = new Thickness(0, 4, 0, 4) };
            trace.SetBinding(CheckBox.IsCheckedProperty, new Binding("CurrentGreekDataModel.IsEnableTrace") { Mode = BindingMode.TwoWay });
            var start = new Button { Content = "启动", Width = 70 };
            start.Click += (s, e) => Start();
            var stop = new Button { Content = "停止", Width = 70, Margin = new Thickness(8, 0, 0, 0) };
            stop.Click += (s, e) => Stop();
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 6, 0, 6) };
            buttons.Children.Add(start);
            buttons.Children.Add(stop);

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(Row("组合Delta", new TextBlock(), TextBlock.TextProperty, "CurrentGreekDataModel.DeltaTotal"));
            panel.Children.Add(new TextBlock { Text = "对冲合约" });
            panel.Children.Add(contracts);
            panel.Children.Add(Row("合约Delta", new TextBlock(), TextBlock.TextProperty, "CurrentGreekDataModel.CurrentPageModel.Delta"));
            panel.Children.Add(Row("目标Delta", new TextBox(), TextBox.TextProperty, "CurrentGreekDataModel.CurrentPageModel.HedgeGoal"));
            panel.Children.Add(Row("正向容忍", new TextBox(), TextBox.TextProperty, "CurrentGreekDataModel.CurrentPageModel.ForwardTolerateBoundary"));
            panel.Children.Add(Row("反向容忍", new TextBox(), TextBox.TextProperty, "CurrentGreekDataModel.CurrentPageModel.ReverseTolerateBoundary"));
            panel.Children.Add(Row("超价跳数", new TextBox(), TextBox.TextProperty, "CurrentGreekDataModel.CurrentPageModel.Tolerability"));
            panel.Children.Add(orderTypes);
            panel.Children.Add(trace);
            panel.Children.Add(buttons);
            var log = new ListBox { Height = 120, ItemsSource = logs, DisplayMemberPath = "LogContent" };
            panel.Children.Add(log);
            Content = panel;

            timer.Tick += (s, e) => Hedge();
            Closed += (s, e) =>
            {
                timer.Stop();
                UcfContext.EventAggregator.Unsubscribe(this);
                TradeUtility.getInstance().T2Uint(viewModel.deltaHedgeCsId);
            };
            Refresh();
        }

        private static FrameworkElement Row(string label, FrameworkElement value, DependencyProperty property, string path)
        {
            value.SetBinding(property, new Binding(path) { Mode = value is TextBox ? BindingMode.TwoWay : BindingMode.OneWay });
            value.Width = 120;
            var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) };
            row.Children.Add(new TextBlock { Text = label, Width = 80 });
            row.Children.Add(value);
            return row;
        }

        private void ChooseContract(string code)
        {
            DeltaHedgePageModel page = viewModel.CurrentGreekDataModel.CurrentPageModel;
            OpenInterestModel leg = viewModel.CurrentStrategicModel.OpenInterests.FirstOrDefault(l => l.FuturesContractCode == code);
            page.OptionCode = code;
            page.CategoryCode = leg == null ? code : leg.CategoryCode;
            Refresh();
        }

        /// <summary>
        /// Strategy delta: bought legs add and sold legs subtract their held amount times the
        /// contract delta; a stock share counts 0.0001.
        /// </summary>
        private void Refresh()
        {
            double total = 0;
            foreach (OpenInterestModel leg in viewModel.CurrentStrategicModel.OpenInterests.Where(l => !l.IsTotalRow && !l.IsBlankRow))
            {
                int sign = leg.DirectionType == "1" ? 1 : -1;
                double delta = leg.CollapsedTextBlock ? 0.0001 : HSWinnerUtils.StringToDouble(TradeUtility.getInstance().GetSingleMarketInfo(leg.FuturesContractCode).delta);
                total += sign * leg.ChooseHoldAmount * delta;
            }
            viewModel.CurrentGreekDataModel.DeltaTotal = total.ToString("0.0000");
            DeltaHedgePageModel page = viewModel.CurrentGreekDataModel.CurrentPageModel;
            if (!string.IsNullOrEmpty(page.OptionCode))
            {
                page.Delta = page.OptionCode == page.CategoryCode ? "1" : TradeUtility.getInstance().GetSingleMarketInfo(page.OptionCode).delta;
            }
        }

        private void Hedge()
        {
            Refresh();
            DeltaHedgePageModel page = viewModel.CurrentGreekDataModel.CurrentPageModel;
            double gap = HSWinnerUtils.StringToDouble(viewModel.CurrentGreekDataModel.DeltaTotal) - page.HedgeGoal;
            if (gap > page.ForwardTolerateBoundary)
            {
                viewModel.SaleOrBuyToRepairCurrentDelta(1);
            }
            else if (-gap > page.ReverseTolerateBoundary)
            {
                viewModel.SaleOrBuyToRepairCurrentDelta(2);
            }
        }

        private void Start()
        {
            if (CommonFields.currentTradeLoginOperator() == null)
            {
                new LoginOption(CommonBaseTypes.LoginOptionType.Option_Only).ShowDialog();
                return;
            }
            viewModel.CurrentStatu = 1;
            viewModel.addLog("对冲已启动");
            timer.Start();
            Hedge();
        }

        public void Stop()
        {
            timer.Stop();
            viewModel.CurrentStatu = 0;
            viewModel.addLog("对冲已停止");
        }

        public void MsgHandle(LogModel value, string srcHandleID = null)
        {
            logs.Add(value);
        }
    }
}
