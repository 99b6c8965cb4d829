/*
 * Shows a paged grid of stock charts and keeps it filled with quote codes taken from
 * UserContext.CurrentQuoteListProvider. Setting QuoteCode fixes the start position and the first
 * page. The grid then raises RequireQuoteCodeEvent, and the handler answers with a page of codes
 * sorted by SortColumn and SortType. The page buttons, the sort combo box and
 * MultiGridPageCountChangedMessage all change the shared pageIndex/startIndex pair and call
 * InitGrid again. ChartType, Mode and ShowBidOffer are forwarded to the grid once it exists. If
 * QuoteCode arrives before the template is applied, the isInit flag defers the first page setup to
 * OnApplyTemplate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Config;
using QUABERIX.Common.Keys;
using System.Collections;
using System.Linq.Expressions;
using System.Collections.Concurrent;
using QUABERIX.Adapter.Information;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// OnApplyTemplate throws when the grid or the back button is missing from the template, while
    /// the two page buttons and the sort combo box are optional and simply left unwired.
    /// </summary>
    [TemplatePart(Name = "PART_QuoteMultiGrid", Type = typeof(QuaberixQuoteMultiGrid))]
    [TemplatePart(Name = "PART_BackButton", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_PrevPage", Type = typeof(HsButton))]
    [TemplatePart(Name = "PART_SortType", Type = typeof(HsComboBox))]
    [TemplatePart(Name = "PART_NextPage", Type = typeof(HsButton))]
    public class QuaberixQuoteMultiStockChart : ComponentBase , IHandle<MultiGridPageCountChangedMessage>
    {
        #region 模板
        private QuaberixQuoteMultiGrid multiGrid;
        private HsButton backButton;
        private HsButton previousPage;
        private HsButton nextPage;
        private HsComboBox sortType;
        #endregion
        #region 成员
        /// <summary>
        /// Set once the chart-type list has been filled, so applying the template again does not
        /// replace the collection.
        /// </summary>
        private bool isCollectionInit;
        /// <summary>
        /// Set when QuoteCode is assigned before the template has supplied the grid;
        /// OnApplyTemplate then performs the first-page setup and clears it.
        /// </summary>
        private bool isInit=false;
        #region 分页以及多日走势图显示索引
        /// <summary>
        /// Total number of pages, used only to build PageDescription; it is written by
        /// OnQuoteCodeChanged, OnApplyTemplate and MsgHandle.
        /// </summary>
        private int pageCount;
        public int PageCount
        {
            get { return this.pageCount; }
            set { this.pageCount = value; }
        }
        /// <summary>
        /// Current page. The page buttons treat 1 as the first page, while a sort change resets it
        /// to 0.
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// 页码索引
        /// </summary>
        public int PageIndex
        {
            get
            {
                return this.pageIndex;
            }
            set
            {
                // The description is refreshed only on a real change, so callers that need a
                // refresh regardless call OnPageIndexChanged themselves.
                if (pageIndex != value)
                {
                    this.pageIndex = value;
                    OnPageIndexChanged();
                }
            }
        }
        
        /// <summary>
        /// Position in the provider's list of the first code shown. Because it can come from any
        /// quote's index, pages are not necessarily aligned to multiples of the page size.
        /// </summary>
        private int startIndex;
        /// <summary>
        /// 起始位置
        /// </summary>
        public int StartIndex
        {
            get { return this.startIndex; }
            set 
            {
                if (this.startIndex != value) { this.startIndex = value; }
            }
        }
        #endregion

        #region DependencyProperty
        /// <summary>
        /// 股票走势显示方式集合
        /// </summary>
        public static DependencyProperty ChartTypeCollectionProperty = DependencyProperty.Register("ChartTypeCollection", typeof(ObservableCollection<StockChartType>), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata());
        /// <summary>
        /// 股票走势显示方式集合
        /// </summary>
        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(QuaberixQuoteMultiStockChart.ChartTypeCollectionProperty); }
            set { SetValue(QuaberixQuoteMultiStockChart.ChartTypeCollectionProperty, value); }
        }
        /// <summary>
        /// 走势类型
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty =
            DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(StockChartType.SingleDay,OnStockChartTypeChanged));
        /// <summary>
        /// 走势类型
        /// </summary>
        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        /// <summary>
        /// 排序列
        /// </summary>
        public static readonly DependencyProperty SortColumnProperty =
            DependencyProperty.Register("SortColumn", typeof(string), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(string.Empty));
        public string SortColumn
        {
            get { return (string)GetValue(SortColumnProperty); }
            set {
                SetValue(SortColumnProperty, value);
            }
        }

        /// <summary>
        /// 排序方式
        /// </summary>
        public static readonly DependencyProperty SortTypeProperty =
            DependencyProperty.Register("SortType", typeof(SortType), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(SortType.DESC));
        public SortType SortType
        {
            get { return (SortType)GetValue(SortTypeProperty); }
            set { SetValue(SortTypeProperty, value); }
        }

        /// <summary>
        /// 行情代码实体属性,
        /// 设置该属性时,同时设置起始项索引
        /// </summary>
        public static readonly DependencyProperty QuoteCodeProperty =
            DependencyProperty.Register("QuoteCode", typeof(QuoteCode), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(null, OnQuoteCodeChanged));
        public QuoteCode QuoteCode
        {
            get { return (QuoteCode)GetValue(QuoteCodeProperty); }
            set { SetValue(QuoteCodeProperty, value); }
        }
        /// <summary>
        /// Restarts paging at the newly selected quote: page 1, starting at that quote's position
        /// in the provider's list.
        /// </summary>
        private static void OnQuoteCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteMultiStockChart stockChart = d as QuaberixQuoteMultiStockChart;
            if (stockChart != null)
            {
                stockChart.pageIndex = 1;
                stockChart.StartIndex = (int)UserContext.CurrentQuoteListProvider.GetQuoteIndexByCode(stockChart.QuoteCode);
            }
            // Before the template is applied there is no grid to initialise, so the work is
            // flagged for OnApplyTemplate instead.
            if (stockChart == null || stockChart.multiGrid == null)
            {
                stockChart.isInit = true;
                return;
            }
            
            // InitGrid returns the page count, which becomes the value shown in the description.
            stockChart.PageCount = stockChart.multiGrid.InitGrid(stockChart.PageIndex, stockChart.StartIndex);
            stockChart.OnPageIndexChanged();
        }

        /// <summary>
        /// 行情分组实体属性
        /// </summary>
        public new static DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(ObservableCollection<QuoteGridItemModel>), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(new ObservableCollection<QuoteGridItemModel>()));
        public new ObservableCollection<QuoteGridItemModel> ItemsSource
        {
            get { return (ObservableCollection<QuoteGridItemModel>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// 显示格式
        /// </summary>
        public new static DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(QuoteGridMode), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(QuoteGridMode.Four, OnModeChanged));
        public new QuoteGridMode Mode
        {
            get { return (QuoteGridMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// 是否显示买卖盘数据
        /// </summary>
        public static DependencyProperty ShowBidOfferProperty =
            DependencyProperty.Register("ShowBidOffer", typeof(bool), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(true, OnShowBidOfferChanged));
        public bool ShowBidOffer
        {
            get { return (bool)GetValue(ShowBidOfferProperty); }
            set { SetValue(ShowBidOfferProperty, value); }
        }

        
        /// <summary>
        /// 行情分页描述前景色
        /// </summary>
        public static DependencyProperty PageDescriptionForegroundProperty =
            DependencyProperty.Register("PageDescriptionForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        public SolidColorBrush PageDescriptionForeground
        {
            get { return (SolidColorBrush)GetValue(PageDescriptionForegroundProperty); }
            set { SetValue(PageDescriptionForegroundProperty, value); }
        }
        /// <summary>
        /// 行情分页描述
        /// </summary>
        public static DependencyProperty PageDescriptionProperty =
            DependencyProperty.Register("PageDescription", typeof(string), typeof(QuaberixQuoteMultiStockChart), new PropertyMetadata(string.Empty));
        public string PageDescription
        {
            get { return (string)GetValue(PageDescriptionProperty); }
            set {
                SetValue(PageDescriptionProperty, value);
            }
        }
        #endregion

        #region RoutedDependencyProperty
        /// <summary>
        /// 定义路由事件，单击返回
        /// </summary>
        public static readonly RoutedEvent BackClickedEvent = EventManager.RegisterRoutedEvent(AliasConfig.Text[97246], RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteMultiStockChart));

        /// <summary>
        /// 返回事件
        /// </summary>
        public event RoutedEventHandler BackClicked
        {
            add { AddHandler(BackClickedEvent, value); }
            remove { RemoveHandler(BackClickedEvent, value); }
        }

        #endregion
        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        static QuaberixQuoteMultiStockChart()
        {
            // Directs the default style lookup to this type, so the theme template that provides
            // the PART_ elements is used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMultiStockChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMultiStockChart)));
        }
        /// <summary>
        /// 构造
        /// </summary>
        public QuaberixQuoteMultiStockChart()
        {
            // Registers with the event aggregator so MsgHandle receives
            // MultiGridPageCountChangedMessage.
            UcfContext.EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// 创建对象后调用，一般用于两个控件间的交互过程（例如下拉选项框传值给主控件的过程）
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.PreviewKeyUp += QuaberixQuoteMultiStockChart_PreviewKeyUp;

            this.multiGrid = this.GetTemplateChild(AliasConfig.Text[97360]) as QuaberixQuoteMultiGrid;
            if (this.multiGrid == null)
            {
                throw new ArgumentNullException(AliasConfig.Text[97402]);
            }
            // Deferred setup for a QuoteCode set earlier. The page count here comes from the
            // provider for the current Mode rather than from InitGrid.
            if (isInit)
            {
                pageIndex = 1;
                PageCount = UserContext.CurrentQuoteListProvider.GetProviderPageCount((int)Mode);
                OnPageIndexChanged();
                isInit = false;
            }
            this.backButton = this.GetTemplateChild(AliasConfig.Text[97472]) as HsButton;
            if (this.backButton == null)
            {
                throw new ArgumentNullException(AliasConfig.Text[97506]);
            }
            multiGrid.RequireQuoteCodeEvent += MultiGrid_RequireQuoteCodeEvent;
            this.backButton.Click += BackButton_Click;
            this.previousPage = this.GetTemplateChild(AliasConfig.Text[97568]) as HsButton;
            if (this.previousPage != null) { this.previousPage.Click += PreviousPage_Click; }
            this.nextPage = this.GetTemplateChild(AliasConfig.Text[97598]) as HsButton;
            if (this.nextPage != null) { this.nextPage.Click += NextPage_Click; }

            this.sortType = this.GetTemplateChild(AliasConfig.Text[97628]) as HsComboBox;
            if (this.sortType != null)
            {
                // The first entry is selected before the handler is attached, so this initial
                // selection does not trigger a sort reload.
                this.sortType.SelectedIndex = 0;
                this.sortType.SelectionChanged += SortType_SelectionChanged;
            }
            // The order of this list matters because F8 steps through it one entry at a time and
            // wraps back to Day after the last entry.
            if (!isCollectionInit)
            {
                ChartTypeCollection = new ObservableCollection<StockChartType>();
                ChartTypeCollection.Add(StockChartType.SingleDay);
                ChartTypeCollection.Add(StockChartType.MultiDay);
                ChartTypeCollection.Add(StockChartType.Day);
                ChartTypeCollection.Add(StockChartType.Week);
                ChartTypeCollection.Add(StockChartType.Month);
                ChartTypeCollection.Add(StockChartType.Year);
                
                ChartTypeCollection.Add(StockChartType.Minute1);
                ChartTypeCollection.Add(StockChartType.Minute5);
                ChartTypeCollection.Add(StockChartType.Minute15);
                ChartTypeCollection.Add(StockChartType.Minute30);
                ChartTypeCollection.Add(StockChartType.Minute60);
                
                isCollectionInit = true;
            }
        }
        /// <summary>
        /// Maps the combo box index to a sort column and direction, e.g. index 2 gives "price"
        /// descending and index 5 gives "volume" descending. Index 0 clears the column.
        /// </summary>
        private void SortType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.sortType.SelectedIndex == 0)
            {
                SortColumn = "";
                SortType = SortType.ASC;
            }
            else if (1 == this.sortType.SelectedIndex)
            {
                SortColumn = "price";
                SortType = SortType.ASC;
            }
            else if (2 == this.sortType.SelectedIndex)
            {
                SortColumn = "price";
                SortType = SortType.DESC;
            }
            if (3 == this.sortType.SelectedIndex)
            {
                SortColumn = "rate";
                SortType = SortType.ASC;
            }
            else if (4 == this.sortType.SelectedIndex)
            {
                SortColumn = "rate";
                SortType = SortType.DESC;
            }
            
            if (5 == this.sortType.SelectedIndex)
            {
                SortColumn = "volume";
                SortType = SortType.DESC;
            }
            else if (6 == this.sortType.SelectedIndex)
            {
                SortColumn = "currentvolume";
                SortType = SortType.DESC;
            }
            // A new sort order restarts the grid at page 0 with start index 0. StartIndex is
            // reset to match.
            PageIndex = 0;
            StartIndex = 0;
            // The page count returned by InitGrid is not stored here.
            this.multiGrid.InitGrid(PageIndex, StartIndex);

        }
        /// <summary>
        /// Fills a page requested by the grid. Without a QuoteCode it returns and leaves the event
        /// arguments untouched.
        /// </summary>
        private void MultiGrid_RequireQuoteCodeEvent(object sender, RequireQuoteCodeEventArgs e)
        {
            if (QuoteCode == null) { return; }
            int pageCount = 0;

            // Uses the grid's requested page, item count and start position together with the
            // current sort settings. The provider also reports the total number of pages through
            // pageCount.
            IList<QuoteCode> quoteCodeList = UserContext.CurrentQuoteListProvider.GetSourceByPage(e.PageIndex, e.RequireQuoteCount, out pageCount, SortColumn, SortType, e.StartIndex);
            int index = 0;
            List<QuoteGridItemModel> ContentList = new List<QuoteGridItemModel>(quoteCodeList.Count);
            for (index = 0; index < quoteCodeList.Count; index++)
            {
                // Every item starts in the single-day chart type, whatever ChartType currently is.
                ContentList.Add(new QuoteGridItemModel(quoteCodeList[index], StockChartType.SingleDay, false, Visibility.Visible,0,0));
            }
            e.PageCount = pageCount;
            e.SetStockCodes(ContentList);
            // Clamps the page to the reported total, e.g. a requested page 7 with 5 pages becomes
            // page 5.
            PageIndex = e.PageIndex > e.PageCount ? e.PageCount : e.PageIndex;
            // Called explicitly because the setter skips the refresh when the clamped page equals
            // the current one.
            OnPageIndexChanged();
        }

        /// <summary>
        /// Re-raises the button click as BackClicked with this control as the source. With the
        /// Direct strategy, only handlers attached to this control receive it.
        /// </summary>
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs();
            newEventArgs.RoutedEvent = BackClickedEvent;
            newEventArgs.Source = this;
            RaiseEvent(newEventArgs);
        }

        private void QuaberixQuoteMultiStockChart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // F5 toggles between the single-day and the day views.
            if (e.Key == Key.F5)
            {
                // F5 switches between the single-day view and the day view. From None, MultiDay or
                // SingleDay it goes to Day, and from any other type it goes to SingleDay.
                if (StockChartType.None == ChartType || StockChartType.MultiDay == ChartType || StockChartType.SingleDay == ChartType)
                {
                    ChartType = StockChartType.Day;
                    return;
                }
                ChartType = StockChartType.SingleDay;
            }
            else if (e.Key == Key.F8)
            {
                // F8 steps forward through ChartTypeCollection. None and MultiDay jump straight to
                // Day; otherwise the next entry is chosen, e.g. Day goes to Week and SingleDay
                // goes to MultiDay.
                if (StockChartType.None == ChartType || StockChartType.MultiDay == ChartType)
                {
                    ChartType = StockChartType.Day;
                    return;
                }
                int index = ChartTypeCollection.IndexOf(ChartType);
                // A type not in the list, or the last entry (Minute60), wraps back to Day instead
                // of indexing past the end.
                if (index < 0 || index >= ChartTypeCollection.Count - 1)
                {
                    ChartType = StockChartType.Day;
                    return;
                }
                ChartType = ChartTypeCollection[index + 1];
            }
        }

        /// <summary>
        /// Moves forward by one page size, taken as (int)Mode.
        /// </summary>
        private void NextPage_Click(object sender, RoutedEventArgs e)
        {
            // Stops when no codes lie beyond the current page. For example, with 10 codes and a
            // page size of 4, StartIndex 8 gives 10 <= 12, so nothing happens, while StartIndex 4
            // gives 10 > 8, so the view advances to StartIndex 8.
            if (UserContext.CurrentQuoteListProvider.GetProviderCount() <= this.StartIndex + (int)Mode) { return; }
            // The setter rebuilds the description before the grid is reloaded at the new start.
            PageIndex++;
            StartIndex += (int)this.Mode;
            this.multiGrid.InitGrid(PageIndex, StartIndex);
        }

        private void PreviousPage_Click(object sender, RoutedEventArgs e)
        {
            // Page 1 is treated as the first page, so going back stops there.
            if (PageIndex <= 1) { return; }
            PageIndex--;
            StartIndex -= (int)this.Mode;
            // Start positions taken from a quote's index need not be multiples of the page size.
            // For example, StartIndex 2 with a page size of 4 would go to -2, so it is clamped to
            // 0.
            if (0 > StartIndex) { StartIndex = 0; }
            this.multiGrid.InitGrid(PageIndex, StartIndex);
        }

        private void OnPageIndexChanged()
        {
            // Builds the "page X of Y" text from a configured format string, passing PageIndex and
            // then PageCount.
            PageDescription = string.Format(AliasConfig.Text[97658], PageIndex, PageCount);
        }

        /// <summary>
        /// Applies the new chart type to every item currently in the grid. Before the template
        /// supplies the grid, the value is only stored in the property.
        /// </summary>
        private static void OnStockChartTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteMultiStockChart stockChart = d as QuaberixQuoteMultiStockChart;
            if (stockChart == null || stockChart.multiGrid == null) { return; }
            foreach (var item in stockChart.multiGrid.ItemsSource)
            {
                item.StockChartType = stockChart.ChartType;
            }
        }

        /// <summary>
        /// Forwards the layout mode to the grid. StartIndex and PageIndex keep their values.
        /// </summary>
        private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteMultiStockChart stockChart = d as QuaberixQuoteMultiStockChart;
            if (stockChart == null || stockChart.multiGrid == null) { return; }
            stockChart.multiGrid.Mode = stockChart.Mode;
        }

        /// <summary>
        /// Converts the boolean to a Visibility, mapping true to Visible and false to Collapsed.
        /// </summary>
        private static void OnShowBidOfferChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteMultiStockChart icon = d as QuaberixQuoteMultiStockChart;
            if (icon == null || icon.multiGrid == null) { return; }
            if ((bool)e.NewValue)
            {
                icon.multiGrid.ShowBidOffer = Visibility.Visible;
                return;
            }
            icon.multiGrid.ShowBidOffer = Visibility.Collapsed;
        }

        /// <summary>
        /// Accepts the message only when its source ID matches this control's own grid, compared by
        /// the string form of the grid's hash code. This stops page-count changes from other grids
        /// from affecting this one.
        /// </summary>
        public void MsgHandle(MultiGridPageCountChangedMessage value,string srcHandleID=null)
        {
            if (srcHandleID == null) { return; }
            if (this.multiGrid == null) { return; }
            if (srcHandleID != this.multiGrid.GetHashCode().ToString()) { return; }
            // Writes the field directly, then reloads the grid at the current page and start and
            // rebuilds the description.
            pageCount = value.PageCount;
            if (this.multiGrid != null)
            {
                this.multiGrid.InitGrid(PageIndex, StartIndex);
            }
            this.OnPageIndexChanged();
        }

        /// <summary>
        /// Passes the code straight to the grid, so it requires the template to have been applied
        /// first; unlike the QuoteCode property, it does not reset paging.
        /// </summary>
        public void ChangeQuoteCode(QuoteCode value)
        {
            this.multiGrid.ChangeQuoteCode(value);
        }
    }

    
}
