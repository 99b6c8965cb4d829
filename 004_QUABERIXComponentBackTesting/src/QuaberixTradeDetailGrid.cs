/*
 * Shows a collection of trade records in a DataGrid grouped by their date property and, when the
 * template holds a K-line chart, marks the selected stock's trades on that chart. Assigning
 * TradeDetails hooks the collection's change handler; binding the grid and adding the date
 * grouping happen in the property callback or in OnApplyTemplate, whichever runs once both the
 * grid part and the collection exist. Clicking a row publishes a StrategyKlineOpen message built
 * from that row through the shared event aggregator. When the chart reports that it has finished
 * initialising, SetMarkLine redraws the buy and sell markers for the selected row's stock, first
 * removing the markers it drew before through the keys kept in ObjectKeyList.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace QUABERIX.Component.BackTesting
{
    public class QuaberixTradeDetailGrid : QUABERIX.Core.ComponentBase
    {
        #region Dependency
        /// <summary>
        /// Template part named "DataGrid"; it stays null until OnApplyTemplate runs, so the
        /// property callback skips binding while it is null.
        /// </summary>
        private DataGrid _grid = null;
        /// <summary>
        /// Keys of the chart symbols and texts added by SetMarkLine, kept so the next call can
        /// remove them before drawing new ones.
        /// </summary>
        private List<string> ObjectKeyList = new List<string>();


        /// <summary>
        /// K线图表
        /// </summary>
        internal QUABERIX.Component.Quote.QuaberixQuoteKLineChart _klineChart;
        /// <summary>
        /// Its change callback rebinds the grid and re-hooks CollectionChanged whenever a new
        /// collection is assigned.
        /// </summary>
        public static DependencyProperty TradeDetailsProperty =
            DependencyProperty.Register(
              "TradeDetails",
              typeof(ObservableCollection<TradeDetailModel>),
              typeof(QuaberixTradeDetailGrid),
              new PropertyMetadata(new PropertyChangedCallback(OnTradeDetailsPropertyChanged)));

        /// <summary>
        /// SetMarkLine scrolls the chart so the record at this date is the first one visible.
        /// </summary>
        internal DateTime BeginDate;
        internal DateTime EndDate;

        /// <summary>
        /// Defaults to 3 when nothing sets it.
        /// </summary>
        public static readonly DependencyProperty PricePricesionProperty =
            DependencyProperty.Register(
              "PricePricesion",
              typeof(int),
              typeof(QuaberixTradeDetailGrid),
              new PropertyMetadata(3));

        public static readonly DependencyProperty DisplayExpandButtonProperty =
            DependencyProperty.Register(
              "DisplayExpandButton",
              typeof(bool),
              typeof(QuaberixTradeDetailGrid),
              new PropertyMetadata(true));

        /// <summary>
        /// Registered without metadata, so it starts as false; the expand and collapse commands
        /// toggle it.
        /// </summary>
        public static DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(
              "IsExpanded",
              typeof(bool),
              typeof(QuaberixTradeDetailGrid));

        public static DependencyProperty ExpandAllCommandProperty =
            DependencyProperty.Register(
              "ExpandAllCommand",
              typeof(ICommand),
              typeof(QuaberixTradeDetailGrid));
        public static DependencyProperty CollapseAllCommandProperty =
            DependencyProperty.Register(
              "CollapseAllCommand",
              typeof(ICommand),
              typeof(QuaberixTradeDetailGrid));
        #endregion

        #region Property
        static QuaberixTradeDetailGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixTradeDetailGrid), new FrameworkPropertyMetadata(typeof(QuaberixTradeDetailGrid)));
        }

        public QuaberixTradeDetailGrid()
        {
        }

        /// <summary>
        /// Removing the handler before adding it keeps a collection that is assigned again from
        /// being subscribed twice and firing the handler twice per change.
        /// </summary>
        private static void OnTradeDetailsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixTradeDetailGrid grid = d as QuaberixTradeDetailGrid;
            if (grid == null)
            {
                return;
            }
            if (grid.TradeDetails != null)
            {
                grid.TradeDetails.CollectionChanged -= grid.TradeDetails_CollectionChanged;
                grid.TradeDetails.CollectionChanged += grid.TradeDetails_CollectionChanged;
            }
            // Before the template is applied there is no grid to bind; OnApplyTemplate binds the
            // collection later.
            if (grid._grid == null)
            {
                return;
            }
            grid._grid.ItemsSource = grid.TradeDetails;
            if (grid.TradeDetails == null)
            {
                return;
            }
            // The default view is shared by every binding to the same collection, so the date
            // grouping added here also applies wherever else that collection is shown through its
            // default view.
            CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(grid._grid.ItemsSource);
            PropertyGroupDescription description = new PropertyGroupDescription(QUABERIX.Common.Models.TrendStrategyConst.DATE);
            // The date group description is added only when the view has none yet, so
            // reassigning adds no further grouping level.
            if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == description.PropertyName))
                view.GroupDescriptions.Add(description);
        }

        /// <summary>
        /// 价格精度
        /// </summary>
        public int PricePricesion
        {
            get
            {
                return (int)GetValue(PricePricesionProperty);
            }
            set
            {
                SetValue(PricePricesionProperty, value);
            }
        }
        /// <summary>
        /// Bindings and XAML set the value through SetValue directly, so the chart's StockCodeKey
        /// is cleared only when code assigns this property.
        /// </summary>
        public ObservableCollection<TradeDetailModel> TradeDetails
        {
            get
            {
                return (ObservableCollection<TradeDetailModel>)(GetValue(TradeDetailsProperty));
            }
            set
            {
                SetValue(TradeDetailsProperty, value);
                if (null != this._klineChart)
                {
                    this._klineChart.StockCodeKey = null;
                }
            }
        }

        public bool DisplayExpandButton
        {
            get
            {
                return (bool)GetValue(DisplayExpandButtonProperty);
            }
            set
            {
                SetValue(DisplayExpandButtonProperty, value);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return (bool)GetValue(IsExpandedProperty);
            }
            set
            {
                SetValue(IsExpandedProperty, value);
            }
        }

        public ICommand ExpandAllCommand
        {
            get
            {
                return (ICommand)GetValue(ExpandAllCommandProperty);
            }
            set
            {
                SetValue(ExpandAllCommandProperty, value);
            }
        }
      
        public ICommand CollapseAllCommand
        {
            get
            {
                return (ICommand)GetValue(CollapseAllCommandProperty);
            }
            set
            {
                SetValue(CollapseAllCommandProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Finds the grid, creates the two commands, binds and groups any collection already set,
        /// hooks the row events, and only then looks up the optional chart part, so a template
        /// without a chart still gets a working grid.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this._grid = this.GetTemplateChild("DataGrid") as DataGrid;
            // A template without a DataGrid part is rejected, so the rest of the method can use
            // the grid without null checks.
            if (this._grid == null) throw new ArgumentNullException("必须包含DataGrid模板部件！");
            this.ExpandAllCommand = new RelayCommand(ExpandAll);
            this.CollapseAllCommand = new RelayCommand(UnExpandAll);
            if (this._grid != null && TradeDetails != null)
            {
                this._grid.ItemsSource = TradeDetails;
                CollectionView view = (CollectionView)CollectionViewSource.GetDefaultView(this._grid.ItemsSource);
                PropertyGroupDescription description = new PropertyGroupDescription(QUABERIX.Common.Models.TrendStrategyConst.DATE);
                if (!view.GroupDescriptions.OfType<PropertyGroupDescription>().Any(g => g.PropertyName == description.PropertyName))
                    view.GroupDescriptions.Add(description);
            }
            this._grid.SelectionChanged += _grid_SelectionChanged;
            // Publishes only when a row is selected, its container has been generated, and the
            // item is a TradeDetailModel; the row's Date must be a string DateTime.Parse accepts
            // under the current culture.
            this._grid.MouseLeftButtonUp += (sender, e) =>
            {
                if (this._grid.SelectedItem == null)
                {
                    return;
                }
                DependencyObject container = this._grid.ItemContainerGenerator.ContainerFromItem(this._grid.SelectedItem);
                if (container == null)
                {
                    return;
                }
                FrameworkElement element = container as FrameworkElement;
                if (element == null)
                {
                    return;
                }
                TradeDetailModel currSelectItem = this._grid.SelectedItem as TradeDetailModel;
                if (currSelectItem == null)
                {
                    return;
                }
                StrategyKlineOpen param = new StrategyKlineOpen();
                param.StockCode = currSelectItem.StockCode;
                param.Date = DateTime.Parse(currSelectItem.Date);
                param.Time = currSelectItem.Time;
                param.LastPrice = currSelectItem.Price;
                param.Direction = currSelectItem.Direction;
                param.Amount = currSelectItem.Amount;
                UcfContext.EventAggregator.Publish(param);
            };

            // The chart part is optional; without it no markers are drawn and the chart-related
            // handlers do nothing.
            this._klineChart = this.GetTemplateChild("_klineChart") as Quote.QuaberixQuoteKLineChart;
            if (this._klineChart == null)
            {
                return;
            }
            this._klineChart.ChartInitComplete += _klineChart_ChartInitComplete;
        }

        /// <summary>
        /// 展开所有分组
        /// </summary>
        private void ExpandAll()
        {
            IsExpanded = false;
            IsExpanded = true;
        }
        /// <summary>
        /// 收起所有分组
        /// </summary>
        private void UnExpandAll()
        {
            IsExpanded = true;
            IsExpanded = false;
        }
        /// <summary>
        /// Any add, remove or reset in the trade collection clears the chart's symbol.
        /// </summary>
        void TradeDetails_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (_klineChart != null)
            {
                this._klineChart.Symbol = string.Empty;
            }
        }
        /// <summary>
        /// k线加载对交易列表设置过标记线
        /// </summary>
        private void _klineChart_ChartInitComplete(object sender, EventArgs e)
        {
            if (null == this._grid)
            {
                return;
            }
            TradeDetailModel currSelectItem = this._grid.SelectedItem as TradeDetailModel;
            if (null == currSelectItem)
            {
                return;
            }
            SetMarkLine(currSelectItem);

        }
        /// <summary>
        /// 详情页点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _grid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null == this._klineChart)
            {
                return;
            }
            if (e.AddedItems.Count <= 0)
            {
                return;
            }
        }
        /// <summary>
        /// Scrolls the chart to BeginDate, removes earlier markers, then adds a symbol and a price
        /// and amount label for every trade whose StockCode matches the selected one, at that
        /// trade's date. It does nothing when there are no trades, no selection, no chart or no
        /// panels.
        /// </summary>
        private void SetMarkLine(TradeDetailModel currSelectItem)
        {
            try
            {

                if (null == TradeDetails || TradeDetails.Count == 0)
                {
                    return;
                }
                if (null == currSelectItem)
                {
                    return;
                }
                if (null == this._klineChart.Chart)
                {
                   return;
                }
                this._klineChart.Chart.FirstVisibleRecord = this._klineChart.Chart.GetTimeStampIndex(BeginDate);
                if (this._klineChart.Chart.PanelsCount <= 0)
                {
                    return;
                }
                if (ObjectKeyList == null)
                {
                    ObjectKeyList = new List<string>();
                }
                // Removing by stored key clears only the objects this method created, leaving
                // other chart objects in place.
                ObjectKeyList.ForEach((p) =>
                {
                    this._klineChart.Chart.RemoveObject(p);
                });
                ObjectKeyList.Clear();
     
                foreach (TradeDetailModel trade in TradeDetails)
                {
                    if (trade.StockCode != currSelectItem.StockCode)
                    {
                        continue;
                    }
                    // lower and upper start equal and are reassigned equal in both direction
                    // branches, so the symbol and the label always share one height.
                    double lower = (double)trade.Price;
                    double upper = (double)trade.Price;
                        ModulusFE.SymbolType symboType = ModulusFE.SymbolType.UP;
                        // A BUY puts a DOWN symbol above the price: price 10.00 gives 10.00 × 1.11
                        // = 11.10. A SELL puts an UP symbol below it: 10.00 × 0.89 = 8.90. Any
                        // other direction keeps an UP symbol at the price itself.
                        if (trade.Direction == "BUY")
                        {
                            symboType = ModulusFE.SymbolType.DOWN;
                            lower = lower * 1.11;
                            upper = lower;
                        }
                        else if (trade.Direction == "SELL")
                        {
                            symboType = ModulusFE.SymbolType.UP;
                            lower = lower * 0.89;
                            upper = lower;
                        }
                        // Each object gets a new GUID key so several trades on the same date never
                        // collide, and marking it unselectable stops users from dragging it.
                        ModulusFE.LineStudies.LineStudy symbolObj = this._klineChart.Chart.CreateSymbolObject(symboType, Guid.NewGuid().ToString(), 0, new Size(10, 10));
                        symbolObj.Selectable = false;
                        symbolObj.SetXYValues(this._klineChart.Chart.GetTimeStampIndex(DateTime.Parse(trade.Date)), lower, this._klineChart.Chart.GetTimeStampIndex(DateTime.Parse(trade.Date)), lower);
                        ObjectKeyList.Add(symbolObj.Key);
                        ModulusFE.LineStudies.StaticText staticText = this._klineChart.Chart.AddStaticText(string.Format("价格 {0}, 数量 {1}", trade.Price, trade.Amount), Guid.NewGuid().ToString(), System.Windows.Media.Brushes.White, 12, 0);
                        staticText.Selectable = false;
                        // The label is shifted 10 pixels right and 5 up so it sits beside the
                        // symbol instead of over it.
                        staticText.Offset = new Point(10, -5);
                        staticText.SetXYValues(this._klineChart.Chart.GetTimeStampIndex(DateTime.Parse(trade.Date)), upper, this._klineChart.Chart.GetTimeStampIndex(DateTime.Parse(trade.Date)), upper);
                        ObjectKeyList.Add(staticText.Key);

                }
            }
            catch (Exception ex)
            {
                // Failures such as an unparsable trade date are logged and stop the drawing loop,
                // so markers already added stay on the chart.
                UcfContext.LogException(ex,"指标关联设置Label");
            }
        }
    }
}
