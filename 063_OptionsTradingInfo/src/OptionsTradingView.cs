using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;

namespace OptionsTradingInfo
{
    /// <summary>
    /// 期权交易: the option account's figures above its trading pages, then the stock account's
    /// pages. The pages of one account share one order panel and one quote panel, which move into
    /// the page shown (its RefreshComponent). A page is built when it is first shown with its
    /// account online.
    /// </summary>
    public class OptionsTradingView : PluginBase
    {
        public static readonly string currentHandleId = "OptionsTradingView";

        private readonly OptionsTradingViewModel viewModel = new OptionsTradingViewModel();

        private readonly TabControl pages = new TabControl();

        private UserControl placeOrderComponent;

        private UserControl priceInfoComponent;

        private UserControl stockPlaceOrderComponent;

        private UserControl stockPriceInfoComponent;

        private UserControl stockCapitalComponent;

        public OptionsTradingView()
        {
            PluginTitle = "期权交易";
            DataContext = viewModel;

            var accounts = new ComboBox { Width = 200 };
            accounts.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CurrentAccounts"));
            accounts.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedIndexProperty, new Binding("CurrentAccountsSelectedIndex") { Mode = BindingMode.TwoWay });
            var figures = new StackPanel { Orientation = Orientation.Horizontal };
            figures.Children.Add(accounts);
            AddFigure(figures, "资产总值", "TotalAsset");
            AddFigure(figures, "可用保证金", "EnableBailBalance");
            AddFigure(figures, "占用保证金", "UsedBailBalance");
            AddFigure(figures, "权利金收支", "IncomeBalance");
            AddFigure(figures, "预估风险度", "RealRiskDegree");
            AddFigure(figures, "交易费用", "Commission");
            AddFigure(figures, "股票总资产", "StockTotalAsset");
            AddFigure(figures, "股票可用资金", "StockAvailableBalance");
            AddFigure(figures, "股票今日盈亏", "StockIncomeBalance");

            AddPage("持仓", false, () => new CurrentUserHoldInfo(placeOrderComponent, priceInfoComponent));
            AddPage("当日委托", false, () => new CurrentDayEntrustInfo(placeOrderComponent, priceInfoComponent));
            AddPage("当日成交", false, () => new CurrentDayDealInfo(placeOrderComponent, priceInfoComponent));
            AddPage("行权", false, () => new RegularExercise());
            AddPage("合并行权", false, () => new MergeExercise());
            AddPage("股票买入", true, () => new BuyInStock(stockPlaceOrderComponent, stockPriceInfoComponent));
            AddPage("股票卖出", true, () => new SellOutStock(stockPlaceOrderComponent, stockPriceInfoComponent));
            AddPage("股票撤单", true, () => new CancelStockOrder(stockPlaceOrderComponent, stockPriceInfoComponent));
            AddPage("资金股份", true, () => new CapitalStock(stockCapitalComponent));
            AddPage("股票当日委托", true, () => new CurrentDayStockEntrustInfo(stockCapitalComponent));
            AddPage("股票当日成交", true, () => new CurrentDayStockDealInfo(stockCapitalComponent));
            AddPage("备兑锁定", true, () => new StockLock());
            pages.SelectionChanged += (s, e) =>
            {
                if (e.OriginalSource == pages)
                {
                    Show(pages.SelectedItem as TabItem);
                }
            };

            var panel = new DockPanel();
            DockPanel.SetDock(figures, Dock.Top);
            panel.Children.Add(figures);
            panel.Children.Add(pages);
            Content = panel;
            Loaded += (s, e) =>
            {
                // The figures load with the option account online; else the view model waits for
                // its login (its UserBase message).
                if (CommonFields.currentTradeLoginOperator() != null)
                {
                    viewModel.LoadedCommand.Execute(null);
                }
                else
                {
                    UcfContext.EventAggregator.Subscribe(viewModel, OptionsTradingViewModel.currentHandlerId);
                }
                Show(pages.SelectedItem as TabItem);
            };
            // A press outside the order panel closes its contract list.
            PreviewMouseDown += (s, e) => UcfContext.EventAggregator.Publish("", false, currentHandleId, PlaceOrderLightlyComponentViewModel.currentHandleId);
        }

        private static void AddFigure(Panel figures, string label, string path)
        {
            figures.Children.Add(new TextBlock { Text = label + "：", Margin = new Thickness(12, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center });
            var value = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            value.SetBinding(TextBlock.TextProperty, new Binding(path));
            figures.Children.Add(value);
        }

        private void AddPage(string header, bool stock, Func<UserControl> create)
        {
            pages.Items.Add(new TabItem { Header = header, Tag = new Tuple<bool, Func<UserControl>>(stock, create) });
        }

        private void Show(TabItem tab)
        {
            if (tab == null)
            {
                return;
            }
            UserControl page = tab.Content as UserControl;
            if (page == null)
            {
                var kind = (Tuple<bool, Func<UserControl>>)tab.Tag;
                // The stock order panel lists the option underlyings, known once the option
                // account is online.
                if (CommonFields.currentTradeLoginOperator() == null
                    || (kind.Item1 && (CommonFields.currentSecTradeLoginOperator() == null || TradeUtility.getInstance().GetOptionType().Count == 0)))
                {
                    tab.Content = new TextBlock { Text = kind.Item1 ? "请先登录期权账户和股票账户" : "请先登录期权账户", Margin = new Thickness(12) };
                    return;
                }
                if (kind.Item1)
                {
                    stockPlaceOrderComponent = stockPlaceOrderComponent ?? new StockPlaceOrderComponent();
                    stockPriceInfoComponent = stockPriceInfoComponent ?? new StockPriceInfoComponent();
                    stockCapitalComponent = stockCapitalComponent ?? new StockCapitalComponent();
                }
                else
                {
                    placeOrderComponent = placeOrderComponent ?? new PlaceOrderLightlyComponent();
                    priceInfoComponent = priceInfoComponent ?? new PriceInfoComponent();
                }
                page = kind.Item2();
                tab.Content = page;
                // The page's view model loads its lists once (its LoadedCommand).
                var loaded = page.DataContext?.GetType().GetProperty("LoadedCommand")?.GetValue(page.DataContext) as ICommand;
                loaded?.Execute(null);
            }
            // Moves the shared panels into this page.
            page.GetType().GetMethod("RefreshComponent")?.Invoke(page, null);
        }
    }
}
