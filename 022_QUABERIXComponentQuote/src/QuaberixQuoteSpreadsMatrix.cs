/*
 * Shows a matrix of price spreads between two lists of futures contracts in a templated DataGrid.
 * Rows come from _leftProducts and columns from _topProducts, and each cell is the difference or
 * the ratio of the two last prices. Data enters through InitDataAsync, which derives both lists
 * from one long and one short contract by letter prefix, or through InitData, which takes explicit
 * lists and is also reached from the selector dialog. Both paths resync columns in InitUI,
 * recompute every cell in CalculateMatrixValue, then subscribe quotes, whose snapshots are
 * marshalled to the dispatcher and patch one row and one column. Row i of SpreadsMatrixSource must
 * stay aligned with _leftProducts[i], and value j with _topProducts[j] and grid column j.
 */
using HSUCF.Log;
using HSUCF.WPF.Core;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;


namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The grid is looked up under this name in OnComponentContentInitialized. Until it is found,
    /// column generation, sizing and width changes are skipped.
    /// </summary>
    [TemplatePart(Name = "PART_dataGrid", Type = typeof(DataGrid))]

    public class QuaberixQuoteSpreadsMatrix : QUABERIX.Core.ComponentBase, HSUCF.WPF.Core.IHandle<ThemeChangedMessage>, IDisposable
    {
        /// <summary>
        /// Null until the template content is initialized. InitUI, SizeChangedHandler and the
        /// DataCellWidth callback all return early while it is null.
        /// </summary>
        private DataGrid _dataGrid;
        /// <summary>
        /// Index i matches row i of SpreadsMatrixSource. Each entry also caches the LastPrice and
        /// PricePrecision that every spread calculation reads.
        /// </summary>
        private List<MatrixQuoteCode> _leftProducts = new List<MatrixQuoteCode>();     //左侧品种列表
        /// <summary>
        /// Index j matches grid column j and Values[j] of every row, because InitUI binds column j
        /// to that index.
        /// </summary>
        private List<MatrixQuoteCode> _topProducts = new List<MatrixQuoteCode>();      //上侧品种列表
        /// <summary>
        /// Contract last passed to InitDataAsync. The next call compares against it to decide
        /// whether the row list is rebuilt, and the connection handlers replay it.
        /// </summary>
        QuoteCode _longStock = null;          //长线品种
        /// <summary>
        /// Counterpart of _longStock for the column list. It is also reset to null on teardown, so
        /// the same contract counts as changed afterwards.
        /// </summary>
        QuoteCode _shortStock = null;         //空线品种
        /// <summary>
        /// Precision override taken from InitDataAsync. When set, it wins over per-product
        /// precision in every calculation. InitData leaves it untouched.
        /// </summary>
        int? _pricePrecision;
        #region 属性
        /// <summary>
        /// CalculateSpreadValue returns this text for any cell where either last price is still
        /// null.
        /// </summary>
        [Description("空值或者默认显示字符串,默认为 --")]
        public string NullDisplayString
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (string)GetValue(NullDisplayStringProperty);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(NullDisplayStringProperty, value);
        }
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string),
         typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata("--"));

        /// <summary>
        /// GetForeground returns this brush when a cell equals the neutral baseline (0 for Reduce,
        /// 1 for Division).
        /// </summary>
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(ValueNormalBrushProperty, value);
        }
        /// <summary>
        /// All three value brushes default to gray, so rising and falling cells only differ once a
        /// style or caller assigns these brushes.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush",
         typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsMatrix), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// GetForeground returns this brush for cells above the baseline of the current calculation
        /// mode.
        /// </summary>
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (SolidColorBrush)GetValue(ValueUpBrushProperty);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(ValueUpBrushProperty, value);
        }
        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush",
         typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsMatrix), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));

        /// <summary>
        /// GetForeground returns this brush for cells below the baseline of the current calculation
        /// mode.
        /// </summary>
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (SolidColorBrush)GetValue(ValueDownBrushProperty);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(ValueDownBrushProperty, value);
        }
        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush",
         typeof(SolidColorBrush), typeof(QuaberixQuoteSpreadsMatrix), new UIPropertyMetadata(new SolidColorBrush(Colors.Gray)));



        /// <summary>
        /// Holds one SpreadsMatrixValues per row, with Title set to the row product code and
        /// Values[j] as the text for column j.
        /// </summary>
        public ObservableCollection<SpreadsMatrixValues> SpreadsMatrixSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ObservableCollection<SpreadsMatrixValues>)GetValue(SpreadsMatrixSourceProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(SpreadsMatrixSourceProperty, value); }
        }
        /// <summary>
        /// The metadata default is null, but the constructor assigns a fresh collection, so every
        /// instance owns its own rows.
        /// </summary>
        public static readonly DependencyProperty SpreadsMatrixSourceProperty =
            DependencyProperty.Register("SpreadsMatrixSource", typeof(ObservableCollection<SpreadsMatrixValues>), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(null));



        /// <summary>
        /// 单元格高度--默认26.0 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public double DataCellHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(DataCellHeightProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(DataCellHeightProperty, value); }
        }
        /// <summary>
        /// SizeChangedHandler computes the grid height as (rows + 1) times this value. Each cell
        /// TextBlock height is also bound to it.
        /// </summary>
        public static readonly DependencyProperty DataCellHeightProperty =
            DependencyProperty.Register("DataCellHeight", typeof(double), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(26.0));



        /// <summary>
        /// 单元格最小宽度--默认65.0 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public double DataCellMinWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(DataCellMinWidthProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(DataCellMinWidthProperty, value); }
        }
        /// <summary>
        /// Floor enforced by the DataCellWidth callback: narrower requested widths are clamped to
        /// this value and the horizontal scroll bar is shown.
        /// </summary>
        public static readonly DependencyProperty DataCellMinWidthProperty =
            DependencyProperty.Register("DataCellMinWidth", typeof(double), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(65.0));



        /// <summary>
        /// 单元格最大宽度--默认180.0 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public double DataCellMaxWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(DataCellMaxWidthProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(DataCellMaxWidthProperty, value); }
        }
        /// <summary>
        /// Used as the column width by SizeChangedHandler when there are no column products to
        /// divide the width among.
        /// </summary>
        public static readonly DependencyProperty DataCellMaxWidthProperty =
            DependencyProperty.Register("DataCellMaxWidth", typeof(double), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(180.0));



        /// <summary>
        /// 单元格宽度--默认80.0 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public double DataCellWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(DataCellWidthProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(DataCellWidthProperty, value); }
        }
        /// <summary>
        /// Trace with min 65: setting 50 gives every column width 65 and a visible horizontal
        /// scroll bar, while setting 80 gives width 80 and hides it. As with any dependency
        /// property, the callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty DataCellWidthProperty =
            DependencyProperty.Register("DataCellWidth", typeof(double), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(80.0, (a, b) =>
            {
                if (!(a is QuaberixQuoteSpreadsMatrix control) || control._dataGrid == null)
                {
                    return;
                }
                var newValue = (double)b.NewValue;
                if (newValue < control.DataCellMinWidth)
                {
                    control._dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                    newValue = control.DataCellMinWidth;
                }
                else
                {
                    control._dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                }
                // Applies one shared width to every existing column. Columns created later by
                // InitUI keep their default width until this callback runs again.
                foreach (var item in control._dataGrid.Columns)
                {
                    item.Width = newValue;
                }
            }));



        /// <summary>
        /// 行头宽度 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public double RowHeaderWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(RowHeaderWidthProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(RowHeaderWidthProperty, value); }
        }
        public static readonly DependencyProperty RowHeaderWidthProperty =
            DependencyProperty.Register("RowHeaderWidth", typeof(double), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(80.0));



        /// <summary>
        /// 是否期货 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public bool IsFutures
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsFuturesProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(IsFuturesProperty, value); }
        }
        /// <summary>
        /// Defaults to true. It gates ProductPriceUpdated and MsgHandle, and is set false whenever
        /// any supplied contract is not in the futures market category.
        /// </summary>
        public static readonly DependencyProperty IsFuturesProperty =
            DependencyProperty.Register("IsFutures", typeof(bool), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(true));



        /// <summary>
        /// 数据列表显示方式 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public CalculateMode MatrixCalculateMode
        {
            // The constructor's PropertyChanged handler watches for the name MatrixCalculateMode
            // and recalculates every cell in place when it changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValue<CalculateMode>(() => MatrixCalculateMode);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue<CalculateMode>(() => MatrixCalculateMode, value);
        }

        /// <summary>
        /// 选品列控制按钮是否显示 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public Visibility ConfigVisibility
        {
            // When Visible, SizeChangedHandler subtracts 30 from the height available to the grid.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Visibility)GetValue(ConfigVisibilityProperty); }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ConfigVisibilityProperty, value); }
        }
        /// <summary>
        /// 选品列控制按钮是否显示 -- QUABERIX.Component.Quote.QuaberixQuoteSpreadsMatrix
        /// </summary>
        public static readonly DependencyProperty ConfigVisibilityProperty =
            DependencyProperty.Register("ConfigVisibility", typeof(Visibility), typeof(QuaberixQuoteSpreadsMatrix), new PropertyMetadata(Visibility.Collapsed));

        //Select
        public ICommand SelectCommand { get; set; }
        #endregion

        #region 构造函数
        /// <summary> 构造函数 </summary>
        static QuaberixQuoteSpreadsMatrix()
        {
            // Makes the control pick up the default style keyed by its own type, which must supply
            // the PART_dataGrid template part.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSpreadsMatrix), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSpreadsMatrix)));
        }
        /// <summary>
        /// Each event hooked here has a matching removal in Dispose, so the two must be kept in
        /// step when handlers are added.
        /// </summary>
        public QuaberixQuoteSpreadsMatrix()
        {
            // Replaces the null metadata default so that the row code can Clear and Add without
            // null checks.
            SpreadsMatrixSource = new ObservableCollection<SpreadsMatrixValues>();
            SizeChanged += SizeChangedHandler;

            // The three adapter handlers only queue work through Dispatcher.BeginInvoke, so the
            // bound collections are changed on the UI thread.
            QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += QuoteAdapter_OnConnected;
            SelectCommand = new RelayCommand(OpenVarietySelectorWindow);
            PropertyChanged += QuaberixQuoteSpreadsMatrix_PropertyChanged;

            // Registers for ThemeChangedMessage, which is delivered to MsgHandle.
            UcfContext.EventAggregator.Subscribe(this);
        }

        private void QuaberixQuoteSpreadsMatrix_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Compares against the literal property name, so renaming MatrixCalculateMode requires
            // updating this string.
            if (e.PropertyName == "MatrixCalculateMode")
            {
                RefreshMatrixValue();
            }
        }
        #endregion
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Until this lookup runs, InitUI creates no columns. Columns only appear on the next
            // InitUI call after the template is found.
            _dataGrid = this.FindFirstVisualChild<DataGrid>("PART_dataGrid");
        }


        //当DataGrid大小改变时，选行按钮与列头的偏移值也会跟随改变
        private void SizeChangedHandler(object sender, SizeChangedEventArgs e)
        {
            // Also called directly from CalculateMatrixValue with null arguments. The arguments
            // are never read.
            if (_dataGrid != null)
            {
                // Example: 5 rows at height 26 give (5 + 1) * 26 = 156.
                double totalHeight = (SpreadsMatrixSource.Count + 1) * DataCellHeight;
                // When no MaxHeight is set, the current ActualHeight is used. Example:
                // ActualHeight 300 with ConfigVisibility Visible gives 270.
                double maxHeight = (this.MaxHeight == double.PositiveInfinity ? this.ActualHeight : this.MaxHeight) - (ConfigVisibility == Visibility.Visible ? 30 : 0);
                // Capping MaxHeight lets WPF clip the grid when the Height assigned below is
                // larger.
                _dataGrid.MaxHeight = maxHeight;
                if (_topProducts.Count > 0)
                {
                    // Example: ActualWidth 563, 6 columns, 156 <= 270, so 83 is subtracted and
                    // (563 - 83) / 6 = 80. When the rows exceed the height, 96 is subtracted
                    // instead. Assigning here triggers the width callback, which may clamp to the
                    // minimum.
                    DataCellWidth = (this.ActualWidth - (totalHeight > maxHeight ? 96 : 83)) / _topProducts.Count;
                }
                else
                {
                    // With no columns the division above would be by zero, so the maximum width is
                    // used instead.
                    DataCellWidth = DataCellMaxWidth;
                }
                if (totalHeight < maxHeight)
                {
                    // Adds 13 under the same comparison that makes the width callback show the
                    // horizontal scroll bar.
                    _dataGrid.Height = totalHeight + (DataCellWidth < DataCellMinWidth ? 13 : 0);
                }
                else
                {
                    // Content taller than the limit keeps the full computed height, and the
                    // MaxHeight set above limits what is shown.
                    _dataGrid.Height = totalHeight;
                }
            }
        }

        #region InitData
        /// <summary>
        /// 会修改列表品种的数据  请使用 InitData 接口
        /// </summary>
        /// <param name="longStock">长线品种</param>
        /// <param name="shortStock">空线品种</param>
        /// <param name="pricePrecison">小数位数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void InitDataAsync(QuoteCode longStock, QuoteCode shortStock, int? pricePrecision = null)
        {
            // Sets IsFutures first. A null contract, or either contract outside the futures
            // category, makes it false and sends control into the teardown branch below.
            await SetIsFuturesAsync(longStock, shortStock);
            // Teardown nulls both stored contracts, so a later call with the same contracts is
            // treated as changed and rebuilds both lists.
            if (!IsFutures)
            {
                await QuoteUtil.UnSubscribeQuoteAsync(this, _leftProducts.ToArray());
                await QuoteUtil.UnSubscribeQuoteAsync(this, _topProducts.ToArray());
                _leftProducts.Clear();
                _topProducts.Clear();
                SpreadsMatrixSource.Clear();
                _longStock = null;
                _shortStock = null;
                return;
            }
            // Replaced on every call, so any call without the argument, including the connection
            // replays, clears a previous override.
            _pricePrecision = pricePrecision;
            // Neither contract can be null here, because SetIsFuturesAsync would have cleared
            // IsFutures. When both flags are false, the lists and subscriptions are kept and only
            // InitUI runs.
            bool longHasChanged = !longStock.Equals(_longStock);
            bool shortHasChanged = !shortStock.Equals(_shortStock);
            if (longHasChanged)
            {
                _longStock = longStock;
                await QuoteUtil.UnSubscribeQuoteAsync(this, _leftProducts.ToArray());
                _leftProducts.Clear();
                // GetRelevantProductsAsync is synchronous, so Task.Run moves the product-list
                // lookup off the calling thread. The await then resumes on the captured context
                // before the list is modified.
                List<MatrixQuoteCode> lst = await Task.Run(() => GetRelevantProductsAsync(_longStock));
                _leftProducts.AddRange(lst);
            }
            if (shortHasChanged)
            {
                _shortStock = shortStock;
                await QuoteUtil.UnSubscribeQuoteAsync(this, _topProducts.ToArray());
                _topProducts.Clear();
                List<MatrixQuoteCode> lst = await Task.Run(() => GetRelevantProductsAsync(_shortStock));
                _topProducts.AddRange(lst);
            }
            // Runs even when nothing changed, so the column count is always brought back in line
            // with _topProducts.
            InitUI();
            if (longHasChanged || shortHasChanged)
            {
                // Rebuilds every row and cell from cached prices before any new quotes are
                // subscribed.
                CalculateMatrixValue();
                //資料初始化完成後，訂閱相關數據
                List<QuoteCode> quoteCodes = new List<QuoteCode>();
                // Only the side that was rebuilt is subscribed. The unchanged side kept its
                // earlier subscription because it was never unsubscribed.
                if (longHasChanged)
                {
                    quoteCodes.AddRange(_leftProducts.Select(item => new QuoteCode(item.ProdCode, item.MarketCode)));
                }
                if (shortHasChanged)
                {
                    quoteCodes.AddRange(_topProducts.Select(item => new QuoteCode(item.ProdCode, item.MarketCode)));
                }
                if (quoteCodes.Count > 0)
                {
                    this.SubscribeQuote(quoteCodes);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void InitData(List<QuoteCode> rowVarieties, List<QuoteCode> columnVarieties)
        {
            if (rowVarieties == null || columnVarieties == null)
            {
                await QuoteUtil.UnSubscribeQuoteAsync(this, _leftProducts.ToArray());
                await QuoteUtil.UnSubscribeQuoteAsync(this, _topProducts.ToArray());
                _leftProducts.Clear();
                _topProducts.Clear();
                SpreadsMatrixSource.Clear();
                IsFutures = false;
                return;
            }
            // Every code on both sides must be futures, and an empty list counts as true. The &&
            // operator skips checking the columns once the rows fail.
            IsFutures = await IsFuturesData(rowVarieties) && await IsFuturesData(columnVarieties);
            if (!IsFutures)
            {
                await QuoteUtil.UnSubscribeQuoteAsync(this, _leftProducts.ToArray());
                await QuoteUtil.UnSubscribeQuoteAsync(this, _topProducts.ToArray());
                _leftProducts.Clear();
                _topProducts.Clear();
                SpreadsMatrixSource.Clear();
                // Called after clearing so that all grid columns are removed as well.
                InitUI();
                return;
            }
            // Existing rows absent from the new selection, matched through Equals/GetHashCode as
            // QuoteCode. These are unsubscribed and dropped, while rows that stay keep their
            // subscription.
            var unSubscribeRows = _leftProducts.Except(rowVarieties);      //需要取消订阅的左侧行情数据
            if (unSubscribeRows.Count() > 0)
            {
                await QuoteUtil.UnSubscribeQuoteAsync(this, unSubscribeRows.ToArray());
                _leftProducts.RemoveAll(unSubscribeRows.Contains);
            }
            var unSubscribeColumns = _topProducts.Except(columnVarieties);//需要取消订阅的上方行情数据
            if (unSubscribeColumns.Count() > 0)
            {
                await QuoteUtil.UnSubscribeQuoteAsync(this, unSubscribeColumns.ToArray());
                _topProducts.RemoveAll(unSubscribeColumns.Contains);
            }
            // These queries hold the old list objects, so when enumerated after the fields are
            // replaced below, they still yield only codes that were not shown before.
            var newLeft = rowVarieties.Except(_leftProducts);
            var newTop = columnVarieties.Except(_topProducts);
            // Fresh entries follow the new selection order. Cached precision and last price are
            // copied from matching old entries, so kept contracts show values at once instead of
            // the null text.
            var leftData = new List<MatrixQuoteCode>(rowVarieties.Select(item => new MatrixQuoteCode(item.ProdCode, item.MarketCode)));
            leftData.ForEach(_ => {
                var old = _leftProducts.FirstOrDefault(r => r.Equals(_));
                if (old != null)
                {
                    _.PricePrecision = old.PricePrecision;
                    _.LastPrice = old.LastPrice;
                }
            });
            var topData = new List<MatrixQuoteCode>(columnVarieties.Select(item => new MatrixQuoteCode(item.ProdCode, item.MarketCode)));
            topData.ForEach(_ => {
                var old = _topProducts.FirstOrDefault(r => r.Equals(_));
                if (old != null)
                {
                    _.PricePrecision = old.PricePrecision;
                    _.LastPrice = old.LastPrice;
                }
            });
            // Swapping in the new lists adopts the caller's order, which CalculateMatrixValue then
            // uses for rows and columns.
            _leftProducts = leftData;
            _topProducts = topData;
            InitUI();
            CalculateMatrixValue();
            // Union removes duplicates, so a contract newly added as both a row and a column is
            // subscribed once.
            var tmpList = newLeft.Union(newTop).ToList();
            if (tmpList.Count > 0)
            {
                this.SubscribeQuote(tmpList);
            }
        }

        /// <summary>
        /// Checks codes one at a time and returns false at the first one that is not futures. An
        /// empty list returns true.
        /// </summary>
        private async Task<bool> IsFuturesData(List<QuoteCode> quoteCodes)
        {
            foreach (var item in quoteCodes)
            {
                if (await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(item.ProdCode, item.MarketCode) != MarketCategoryEnum.Futures)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region InitUI
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task SetIsFuturesAsync(QuoteCode longStock, QuoteCode shortStock)
        {
            if (longStock == null || shortStock == null)
            {
                IsFutures = false;
                return;
            }
            var longMarketCategoryEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(longStock.ProdCode, longStock.MarketCode);
            var shortMarketCategoryEnum = await ComponentFieldsConfigOper.Instance.GetMarketCategoryEnum(shortStock.ProdCode, shortStock.MarketCode);
            IsFutures = longMarketCategoryEnum == MarketCategoryEnum.Futures && shortMarketCategoryEnum == MarketCategoryEnum.Futures;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitUI()
        {
            //設置Datagrid列屬性
            if (_dataGrid == null) { return; }
            //產生Datagrid的列
            if (_dataGrid.Columns.Count != _topProducts.Count)
            {
                while (_dataGrid.Columns.Count < _topProducts.Count)
                {
                    DataGridTemplateColumn column = new DataGridTemplateColumn();
                    FrameworkElementFactory textFactory = new FrameworkElementFactory(typeof(TextBlock));
                    // The index is Columns.Count before insertion, so the k-th column binds
                    // Values[k] permanently.
                    textFactory.SetBinding(TextBlock.TextProperty, new Binding(string.Format("Values[{0}]", _dataGrid.Columns.Count)));
                    // The converter receives this control and re-evaluates whenever the bound cell
                    // text changes.
                    textFactory.SetBinding(TextBlock.ForegroundProperty, new Binding(string.Format("Values[{0}]", _dataGrid.Columns.Count))
                    {
                        Converter = new SpreadsMatrixValueForegroundConverter(this)
                    });
                    // The text width follows the column's actual width, so alignment tracks any
                    // width set by the DataCellWidth callback.
                    textFactory.SetBinding(TextBlock.WidthProperty, new Binding("ActualWidth") { Mode = BindingMode.OneWay, Source = column });
                    textFactory.SetBinding(TextBlock.FontSizeProperty, new Binding("FontSize") { Mode = BindingMode.TwoWay, Source = _dataGrid });
                    textFactory.SetBinding(TextBlock.HeightProperty, new Binding("DataCellHeight") { Mode = BindingMode.TwoWay, Source = this });
                    textFactory.SetValue(TextBlock.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    textFactory.SetValue(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center);
                    textFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
                    textFactory.SetValue(TextBlock.PaddingProperty, new Thickness(0, 3, 6, 0));
                    column.CellTemplate = new DataTemplate() { VisualTree = textFactory };
                    // Inserting at Count appends the column, which keeps the column index equal to
                    // its bound Values index.
                    _dataGrid.Columns.Insert(_dataGrid.Columns.Count, column);
                }
                while (_dataGrid.Columns.Count > _topProducts.Count)
                {
                    // Removing only from the end leaves the remaining columns bound to the same
                    // indexes as before.
                    _dataGrid.Columns.RemoveAt(_dataGrid.Columns.Count - 1);
                }
            }
            //Datagrid列头表头设置
            for (int i = 0; i < _topProducts.Count; i++)
            {
                // Headers show product codes in _topProducts order, matching the Values index of
                // each column.
                _dataGrid.Columns[i].Header = _topProducts[i].ProdCode;
            }
        }

        #endregion

        #region Select number to be compared

        /// <summary>
        /// Offers the items of the user market menu entry with the fixed ID, or an empty list when
        /// that entry is missing. The current rows and columns are passed in as the initial
        /// selection.
        /// </summary>
        private void OpenVarietySelectorWindow()
        {
            var quoteCodes = UserMarketMenuOper.UserMarketMenu.LoadData().Find(_ => _.ID == "PTERM2QUABERIX399")?.MenuList ?? new List<MarketMenuItem>();
            
            VarietySelectorWindow window = new VarietySelectorWindow(quoteCodes, new Tuple<List<QuoteCode>, List<QuoteCode>>(
                _leftProducts.Select(item => new QuoteCode(item.ProdCode, item.MarketCode)).ToList(),
                _topProducts.Select(item => new QuoteCode(item.ProdCode, item.MarketCode)).ToList()
                ));
            window.Owner = Window.GetWindow(this);
            var dialogResult = window.ShowDialog();
            // ShowDialog returns a nullable bool. Only an explicit true applies the selection, so
            // cancelling or closing leaves the matrix unchanged.
            if (dialogResult != null && (bool)dialogResult)
            {
                var rowVarieties = window.RowSelectedSource.Select(item => new QuoteCode(item.ProdCode, item.MarketCode)).ToList();
                var columnVarieties = window.ColumnSelectedSource.Select(item => new QuoteCode(item.ProdCode, item.MarketCode)).ToList();
                InitData(rowVarieties, columnVarieties);
            }
        }


        #endregion

        /// <summary>
        /// Takes the leading letters of the product code as a prefix. Example: a code "AB2406"
        /// gives prefix "AB". It then returns every product in the same market whose code starts
        /// with that prefix, including the given contract.
        /// </summary>
        private List<MatrixQuoteCode> GetRelevantProductsAsync(QuoteCode quote)
        {
            try
            {
                // Requests products with an empty product code and the contract's market code.
                var quotes = QuaberixContext.QuoteAdapter.GetProductList(new QuoteCode("", quote.MarketCode));
                string prefix = string.Empty;
                foreach (char cell in quote.ProdCode)
                {
                    if (!Char.IsLetter(cell))
                    {
                        break;
                    }
                    else
                    {
                        prefix += cell;
                    }
                }
                // A code that starts with a non-letter yields no prefix, so no related products
                // are returned.
                if (string.IsNullOrEmpty(prefix))
                {
                    return new List<MatrixQuoteCode>();
                }
                // Also excludes codes that end with the two literal suffixes. Precision is read
                // from MarketInfo when present, otherwise left null.
                return quotes.Where(a => a.ProdCode.StartsWith(prefix) && !a.ProdCode.EndsWith("April") && !a.ProdCode.EndsWith("delay"))
                .Select(a => new MatrixQuoteCode(a.ProdCode, a.MarketCode) { PricePrecision = a.MarketInfo?.PricePrecision }).ToList();
            }
            catch (Exception ex)
            {
                // Any failure is logged and produces an empty list, which leaves that side of the
                // matrix empty instead of throwing.
                QuoteLogger.Logger.LogException(ex, "取相关品种出错!");
                return new List<MatrixQuoteCode>();
            }
        }
        #region Calculate
        /// <summary>
        /// Clears and rebuilds every row from the cached last prices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateMatrixValue()
        {
            SpreadsMatrixSource.Clear();
            // Declared outside both loops and never reset per cell. A cell whose pair lacks a
            // precision reuses the last precision computed, or null if none has been computed yet.
            int? pricePrecission = null;
            for (int i = 0; i < _leftProducts.Count; i++)
            {
                SpreadsMatrixValues values = new SpreadsMatrixValues();
                values.Values = new ObservableCollection<string>();
                for (int j = 0; j < _topProducts.Count; j++)
                {
                    if (_pricePrecision != null)
                    {
                        pricePrecission = _pricePrecision;
                    }
                    else if (_leftProducts[i].PricePrecision != null)
                    {
                        if (_topProducts[j].PricePrecision != null)
                        {
                            // Uses the finer of the two precisions. Example: 1 and 2 decimals give
                            // 2.
                            pricePrecission = Math.Max((int)_leftProducts[i].PricePrecision, (int)_topProducts[j].PricePrecision);
                        }
                    }
                    values.Values.Add(CalculateSpreadValue(_leftProducts[i].LastPrice, _topProducts[j].LastPrice, pricePrecission));
                }
                values.Title = _leftProducts[i].ProdCode;
                SpreadsMatrixSource.Add(values);
            }
            // Row count and widths may have changed, so the grid height and the column width are
            // recomputed.
            SizeChangedHandler(null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshMatrixValue()
        {
            for (int i = 0; i < SpreadsMatrixSource.Count; i++)
            {
                for (int j = 0; j < _topProducts.Count; j++)
                {
                    // A missing precision counts as 2 here. Example: left precision 1 and top
                    // precision null give max(1, 2) = 2.
                    int pricePrecission = _pricePrecision ?? Math.Max(_leftProducts[i].PricePrecision ?? 2, _topProducts[j].PricePrecision ?? 2);
                    SpreadsMatrixSource[i].Values[j] = CalculateSpreadValue(_leftProducts[i].LastPrice, _topProducts[j].LastPrice, pricePrecission);
                }
            }
        }
        #endregion
        #region Product price updated
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProductPriceUpdated(QuoteSnapshot snapshot)
        {
            if (!IsFutures) return;
            if (snapshot == null) return;
            // Compares the cached code entries to the snapshot through Equals.
            int leftIndex = _leftProducts.FindIndex(a => a.Equals(snapshot));
            int? pricePrecission = null;
            if (leftIndex >= 0)
            {
                var vm = _leftProducts[leftIndex];
                vm.LastPrice = snapshot.LastPrice;
                // Precision is filled from the first snapshot that carries it and is never
                // overwritten afterwards.
                if (vm.PricePrecision == null)
                {
                    vm.PricePrecision = snapshot.MarketInfo?.PricePrecision;
                }
                for (int j = 0; j < _topProducts.Count; j++)
                {
                    if (_pricePrecision != null)
                    {
                        pricePrecission = _pricePrecision;
                    }
                    else if (vm.PricePrecision != null)
                    {
                        if (_topProducts[j].PricePrecision != null)
                        {
                            pricePrecission = Math.Max((int)vm.PricePrecision, (int)_topProducts[j].PricePrecision);
                        }
                    }
                    // Stops when the rows or cells have not been built yet, for example when a
                    // quote arrives between list replacement and recalculation.
                    if (leftIndex >= SpreadsMatrixSource.Count || j >= SpreadsMatrixSource[leftIndex].Values.Count) break;
                    SpreadsMatrixSource[leftIndex].Values[j] = CalculateSpreadValue(vm.LastPrice, _topProducts[j].LastPrice, pricePrecission);
                }
            }
            // Checked independently of the row match, so a contract used on both axes has its
            // column refreshed too.
            int topIndex = _topProducts.FindIndex(a => a.Equals(snapshot));
            if (topIndex >= 0)
            {
                var vm = _topProducts[topIndex];
                vm.LastPrice = snapshot.LastPrice;
                if (vm.PricePrecision == null)
                {
                    vm.PricePrecision = snapshot.MarketInfo?.PricePrecision;
                }
                for (int i = 0; i < _leftProducts.Count; i++)
                {
                    if (_pricePrecision != null)
                    {
                        pricePrecission = _pricePrecision;
                    }
                    else if (vm.PricePrecision != null)
                    {
                        if (_leftProducts[i].PricePrecision != null)
                        {
                            pricePrecission = Math.Max((int)vm.PricePrecision, (int)_leftProducts[i].PricePrecision);
                        }
                    }
                    // Same guard for the column direction: the row or the cell at topIndex may not
                    // exist yet.
                    if (i >= SpreadsMatrixSource.Count || topIndex >= SpreadsMatrixSource[i].Values.Count) break;
                    SpreadsMatrixSource[i].Values[topIndex] = CalculateSpreadValue(_leftProducts[i].LastPrice, vm.LastPrice, pricePrecission);
                }
            }
        }
        #endregion

        #region Calculate value of spread caculate
        /// <summary>
        /// 两个合约按顺序设置的数值计算出差价
        /// </summary>
        public string CalculateSpreadValue(decimal? longPrice, decimal? shortPrice, int? pricePrecission)
        {
            if (longPrice == null || shortPrice == null)
            {
                return NullDisplayString;
            }
            decimal? value;
            switch (MatrixCalculateMode)
            {
                case CalculateMode.Reduce:
                    if (pricePrecission != null)
                    {
                        // Builds a format string such as "{0:f2}", after rounding the difference
                        // to the same number of places.
                        return string.Format("{0:f" + pricePrecission + "}", Math.Round((decimal)longPrice - (decimal)shortPrice, (int)pricePrecission));
                    }
                    return (longPrice - shortPrice).ToString();
                case CalculateMode.Division:
                    // Dividing by zero is avoided by showing 0.
                    value = shortPrice == 0 ? 0 : longPrice / shortPrice;
                    return string.Format("{0:f4}", value);
                default:
                    throw new NotSupportedException(string.Format("当前使用了不支持的计算方式：{0}", MatrixCalculateMode));
            }
        }
        #endregion

        #region 计算表格数据显示的前景颜色
        /// <summary>
        /// Picks the brush by comparing against 1 in Division mode and 0 in Reduce mode. Example:
        /// 1.1000 in Division mode returns ValueUpBrush.
        /// </summary>
        public SolidColorBrush GetForeground(decimal value)
        {
            var tmp = MatrixCalculateMode == CalculateMode.Division ? decimal.One : decimal.Zero;
            if (value == tmp)
            {
                return ValueNormalBrush;
            }
            else if (value > tmp)
            {
                return ValueUpBrush;
            }
            else
            {
                return ValueDownBrush;
            }
        }
        #endregion
        /// <summary>
        /// Order-sensitive comparison element by element. A null list or a different count returns
        /// false.
        /// </summary>
        public bool Compare(IList<QuoteCode> source1, IList<MatrixQuoteCode> source2)
        {
            if (source1 == null || source2 == null) return false;
            if (source1.Count != source2.Count) return false;
            for (int i = 0; i < source1.Count; i++)
            {
                if (!source1[i].Equals(source2[i]))
                {
                    return false;
                }
            }
            return true;
        }
        #region Event handler
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot quote)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                ProductPriceUpdated(quote);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        private void QuoteAdapter_OnMarketInitialized(object o, ServerInfo info, MarketInfo market)
        {
            // Replays the stored contracts without a precision, which clears any override set
            // earlier. Contracts that have not changed only resync the columns.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                InitDataAsync(_longStock, _shortStock);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void QuoteAdapter_OnConnected(object o, ServerInfo info, SessionStatus status)
        {
            // Same replay as on market initialization, so a reconnect uses the same lists with the
            // override cleared.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                InitDataAsync(_longStock, _shortStock);
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }
        #endregion

        #region Dispose
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            if (_leftProducts != null)
            {
                QuoteUtil.UnSubscribeQuote(this, _leftProducts.ToArray());
                _leftProducts.Clear();
            }
            if (_topProducts != null)
            {
                QuoteUtil.UnSubscribeQuote(this, _topProducts.ToArray());
                _topProducts.Clear();
            }
            this.PropertyChanged -= QuaberixQuoteSpreadsMatrix_PropertyChanged;
            this.SizeChanged -= SizeChangedHandler;

            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= QuoteAdapter_OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= QuoteAdapter_OnConnected;

            UcfContext.EventAggregator.Unsubscribe(this);

            SpreadsMatrixSource?.Clear();
        }
        #endregion

        /// <summary>
        /// Reassigns every cell's text, which makes the indexed bindings and the foreground
        /// converter evaluate again with the current brushes.
        /// </summary>
        public void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            if (IsFutures)
            {
                RefreshMatrixValue();
            }
        }
    }
}
