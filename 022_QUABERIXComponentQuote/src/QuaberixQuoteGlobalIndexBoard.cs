/*
 * A WPF templated control that shows a list of market indexes in an inner QuaberixQuoteBoard found
 * in its template, and re-raises that board's click, selection, double-click and multi-stock
 * events as its own bubbling routed events. When its content is initialized it finds the board,
 * subscribes to it, picks the starting market from ShowHkIndex or AmerTabChecked, then builds
 * columns and loads rows once the board itself is ready. The market is tracked in two fields: name
 * is the market now shown and selectCurrentName is the market in effect before the latest switch,
 * and ChangeLayoutMarketName compares them to decide whether the column layout must be rebuilt.
 * CheckedCommand switches markets, and GetData fills the board either straight from the configured
 * index list or through the quote adapter. Dispose detaches the handlers and disposes the board.
 */
namespace QUABERIX.Component.Quote
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;
    using QUABERIX.Adapter.Quote;
    using QUABERIX.Common.Controls;
    using QUABERIX.Common.Models;
    using QUABERIX.Core;
    using QUABERIX.Component.Quote.Common;
    using QUABERIX.Common.Config;
    using System.Windows.Controls;
    using QUABERIX.Component.Quote.Common.Model;
    public class QuaberixQuoteGlobalIndexBoard : ComponentBase, IDisposable
    {
        #region Fields
        /// <summary>
        /// Set only in OnComponentContentInitialized by searching the visual tree; stays null if
        /// the template has no element named "quoteBoard".
        /// </summary>
        private QuaberixQuoteBoard quoteBoard;
        /// <summary>
        /// Current market key; it is matched against GlobalIndexModel.MarketName in GetData, copied
        /// into the board's MarketName and into the shared CurrentMarketBlockName on double-click.
        /// </summary>
        private string name = "港股";
        /// <summary>
        /// Market whose layout family was in effect before the latest switch; it is updated only
        /// after ChangeLayoutMarketName has compared it with name.
        /// </summary>
        private string selectCurrentName = "港股";

        #endregion

        #region 依赖属性

        /// <summary>
        /// The Visibility flags below are not read by this class's code; all default to Visible
        /// except the Europe and Asia flags, which default to Collapsed.
        /// </summary>
        public static readonly DependencyProperty ShowTabProperty = DependencyProperty.Register(
            "ShowTab", typeof(Visibility), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty ShowHSIndexProperty = DependencyProperty.Register(
          "ShowHSIndex", typeof(Visibility), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(Visibility.Visible));
        public static DependencyProperty ShowHKIndexProperty = DependencyProperty.Register(
            "ShowHKIndex", typeof(Visibility), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(Visibility.Visible));
        public static DependencyProperty ShowAmericaIndexProperty = DependencyProperty.Register(
            "ShowAmericaIndex", typeof(Visibility), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(Visibility.Visible));
        public static DependencyProperty ShowEuropeIndexProperty = DependencyProperty.Register(
            "ShowEuropeIndex", typeof(Visibility), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(Visibility.Collapsed));
        public static DependencyProperty ShowAsiaIndexProperty = DependencyProperty.Register(
            "ShowAsiaIndex", typeof(Visibility), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(Visibility.Collapsed));

        public Visibility ShowTab
        {
            get
            {
                return (Visibility)this.GetValue(ShowTabProperty);
            }

            set
            {
                this.SetValue(ShowTabProperty, value);
            }
        }
        public Visibility ShowHSIndex
        {
            get
            {
                return (Visibility)this.GetValue(ShowHSIndexProperty);
            }

            set
            {
                this.SetValue(ShowHSIndexProperty, value);
            }
        }

        public Visibility ShowHKIndex
        {
            get
            {
                return (Visibility)this.GetValue(ShowHKIndexProperty);
            }

            set
            {
                this.SetValue(ShowHKIndexProperty, value);
            }
        }

        public Visibility ShowAmericaIndex
        {
            get
            {
                return (Visibility)this.GetValue(ShowAmericaIndexProperty);
            }

            set
            {
                this.SetValue(ShowAmericaIndexProperty, value);
            }
        }

        public Visibility ShowEuropeIndex
        {
            get
            {
                return (Visibility)this.GetValue(ShowEuropeIndexProperty);
            }

            set
            {
                this.SetValue(ShowEuropeIndexProperty, value);
            }
        }

        public Visibility ShowAsiaIndex
        {
            get
            {
                return (Visibility)this.GetValue(ShowAsiaIndexProperty);
            }

            set
            {
                this.SetValue(ShowAsiaIndexProperty, value);
            }
        }


        /// <summary>
        /// Stored through the base class's lambda-keyed GetValue/SetValue rather than a registered
        /// dependency property; its text is cast to MarketCategoryType to fetch a column layout,
        /// and it only ever holds "港股指数" or "其他指数" here.
        /// </summary>
        public string LayoutMaketName
        {
            get
            {
                return GetValue(() => LayoutMaketName);
            }
            set
            {
                SetValue(() => LayoutMaketName, value);
            }
        }
        /// <summary>
        /// This control's own selection index, default 0; it is separate from
        /// quoteBoard.SelectedIndex, which GetData resets after each load.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
              DependencyProperty.Register("SelectedIndex", typeof(int), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(0));

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }


        /// <summary>
        /// Default of 3; this class's code never reads it.
        /// </summary>
        public static readonly DependencyProperty FrozenColumnCountProperty = DependencyProperty.Register("FrozenColumnCount", typeof(int), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(3));


        /// <summary>
        /// 冻结列个数
        /// </summary>
        public int FrozenColumnCount
        {
            get { return (int)GetValue(FrozenColumnCountProperty); }
            set { SetValue(FrozenColumnCountProperty, value); }
        }



        /// <summary>
        /// Read once when content is initialized: if true and ShowHkIndex is false, the starting
        /// market becomes "美股".
        /// </summary>
        public static DependencyProperty AmerTabCheckedProperty = DependencyProperty.Register(
         "AmerTabChecked", typeof(bool), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(false));

        public bool AmerTabChecked
        {
            get
            {
                return (bool)this.GetValue(AmerTabCheckedProperty);
            }

            set
            {
                this.SetValue(AmerTabCheckedProperty, value);
            }
        }

        /// <summary>
        /// Created in the constructor and bound to OnCheckedButton, whose parameter's ToString()
        /// becomes the new market name; it stays null in design mode.
        /// </summary>
        public ICommand CheckedCommand { get; set; }

        /// <summary>
        /// If non-empty, used as the board's MarketName on the initial load in place of name; a
        /// later market switch overwrites it with name.
        /// </summary>
        public string DefaultExportFileName { get; set; }

        public string CurrentMarketName
        {
            get { return name; }
        }

        /// <summary>
        /// A bool flag distinct from the Visibility property ShowHKIndex; when true the starting
        /// market is "沪深", and it takes priority over AmerTabChecked.
        /// </summary>
        public static DependencyProperty ShowHkIndexProperty = DependencyProperty.Register(
 "ShowHkIndex", typeof(bool), typeof(QuaberixQuoteGlobalIndexBoard), new PropertyMetadata(false));

        public bool ShowHkIndex
        {
            get
            {
                return (bool)this.GetValue(ShowHkIndexProperty);
            }

            set
            {
                this.SetValue(ShowHkIndexProperty, value);
            }
        }

        #endregion

        #region 事件
        /// <summary>
        /// 双击事件
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent = EventManager.RegisterRoutedEvent(
          "StockDoubleClickedEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteGlobalIndexBoard));

        /// <summary>
        ///  报价表双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            add
            {
                AddHandler(StockDoubleClickedEvent, value);
            }

            remove
            {
                RemoveHandler(StockDoubleClickedEvent, value);
            }
        }

        /// <summary>
        /// The args must already carry StockDoubleClickedEvent as their routed event, as
        /// OnQuoteBoardDoubleClicked builds them, or RaiseEvent routes them under another event.
        /// </summary>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            this.RaiseEvent(args);
        }

        /// <summary>
        /// 单击事件
        /// </summary>
        public static readonly RoutedEvent StockClickedEvent = EventManager.RegisterRoutedEvent(
          "StockClickedEvent", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteGlobalIndexBoard));

        /// <summary>
        /// 报价表单击事件
        /// </summary>
        [Description("股票列表单击事件")]
        public event QuaberixQuoteEventHandler StockClicked
        {
            add
            {
                AddHandler(StockClickedEvent, value);
            }

            remove
            {
                RemoveHandler(StockClickedEvent, value);
            }
        }

        /// <summary>
        /// Row clicks and row selections both end here, so StockClicked handlers cannot tell the
        /// two apart.
        /// </summary>
        protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
        {
            this.RaiseEvent(args);
        }
        /// <summary>
        /// 维护同列事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent(
          "QuaberixQuoteMultiStock", RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteGlobalIndexBoard));

        /// <summary>
        /// 同列事件
        /// </summary>
        [Description("报价盘多股同列事件")]
        public event QuaberixQuoteMultiStockEventHandler QuaberixQuoteMultiStock
        {
            add
            {
                AddHandler(QuaberixQuoteMultiStockEvent, value);
            }

            remove
            {
                RemoveHandler(QuaberixQuoteMultiStockEvent, value);
            }
        }

        /// <summary>
        /// Raises the args as built by the inner handler, which swaps in this class's
        /// QuaberixQuoteMultiStockEvent.
        /// </summary>
        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            this.RaiseEvent(args);
        }

        #endregion

        /// <summary>
        /// Initializes static members of the <see cref="QuaberixQuoteGlobalIndexBoard"/> class.
        /// </summary>
        static QuaberixQuoteGlobalIndexBoard()
        {
            // Points the default style key at this type so WPF looks up a theme style for it;
            // without that style no template supplies the quoteBoard element.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteGlobalIndexBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteGlobalIndexBoard)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuaberixQuoteGlobalIndexBoard"/> class.
        /// </summary>
        public QuaberixQuoteGlobalIndexBoard()
        {
            // In the designer the constructor returns early, so LayoutMaketName and CheckedCommand
            // stay unset.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.LayoutMaketName = "港股指数";
            this.CheckedCommand = new RelayCommand<object>(this.OnCheckedButton);
        }

        /// <summary>
        /// 切换市场时更新表格布局名称
        /// </summary>
        /// <returns>布局是否需要重建</returns>
        private bool ChangeLayoutMarketName()
        {
            // Markets form two layout families: "港股" and "沪深" use "港股指数", while "其他市场一", "其他市场二"
            // and "美股" use "其他指数". The method returns true only when name and selectCurrentName
            // fall in different families, e.g. selectCurrentName "港股" and name "美股" sets "其他指数"
            // and returns true, while "港股" to "沪深" returns false. A name in neither family also
            // returns false and leaves the layout unchanged.
            if (this.name == "港股" || this.name == "沪深")
            {
                if (this.selectCurrentName == "其他市场一" || this.selectCurrentName == "其他市场二" || this.selectCurrentName == "美股")
                {
                    this.LayoutMaketName = "港股指数";
                    return true;
                }
            }

            if (this.name == "其他市场一" || this.name == "其他市场二" || this.name == "美股")
            {
                if (this.selectCurrentName == "港股" || this.selectCurrentName == "沪深")
                {
                    this.LayoutMaketName = "其他指数";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);

            // Without the board nothing is subscribed and no data is ever loaded.
            this.quoteBoard = this.FindFirstVisualChild<QuaberixQuoteBoard>("quoteBoard");
            if (this.quoteBoard == null)
            {
                return;
            }

            this.quoteBoard.QuoteBoardSelected += this.OnQuoteBoardSelected;
            this.quoteBoard.QuoteBoardRowClicked += this.OnQuoteBoardRawClick;
            this.quoteBoard.RestoreDefaultClicked += this.OnRestoreDefaultClicked;
            this.quoteBoard.QuoteBoardDoubleClicked += this.OnQuoteBoardDoubleClicked;
            this.quoteBoard.QuaberixQuoteMultiStock += this.OnQuaberixQuoteMultiStock;
            // The starting market must be set before GridLoaded runs, since GridLoaded compares it
            // with selectCurrentName, which still holds "港股".
            if (this.ShowHkIndex)
            {
                this.name = "沪深";
            }
            else if (this.AmerTabChecked)
            {
                this.name = "美股";
            }

            // The board may already have finished initializing; if so GridLoaded is called at
            // once, otherwise it waits for the board's ComponentInitialized event.
            if (this.quoteBoard.IsComponentContentInitialized)
            {
                this.GridLoaded(null, null);
            }
            else
            {
                this.quoteBoard.ComponentInitialized += this.GridLoaded;
            }
        }

        /// <summary>
        /// Reloads the rows for the current market but does not rebuild the columns.
        /// </summary>
        private void OnRestoreDefaultClicked(object sender, RoutedEventArgs e)
        {
            this.GetData();
        }

        /// <summary>
        /// 加载成功
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void GridLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Columns are first built from the constructor's "港股指数" layout, then rebuilt if
                // the starting market is in the other family. For example, with AmerTabChecked
                // name is "美股" while selectCurrentName is "港股", so the layout switches to "其他指数"
                // and the columns are created a second time.
                var quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout((MarketCategoryType)this.LayoutMaketName);
                this.quoteBoard.CreateDataGridColumns(quoteBoardLayout);
                if (this.ChangeLayoutMarketName())
                {
                    quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout((MarketCategoryType)this.LayoutMaketName);
                    this.quoteBoard.CreateDataGridColumns(quoteBoardLayout);
                }

                // Recording the market only after the comparison keeps the next switch comparing
                // against the family actually shown.
                this.selectCurrentName = this.name;
                if (!string.IsNullOrEmpty(this.DefaultExportFileName))
                {
                    this.quoteBoard.MarketName = this.DefaultExportFileName;
                }
                else
                {
                    this.quoteBoard.MarketName = this.name;
                }

                this.GetData();
            }
            catch (Exception ex)
            {
                // Any failure in layout lookup, column creation or the start of GetData is logged
                // and not rethrown, leaving the board as far as it got.
                QuoteLogger.Logger.LogException(ex, "主要指数表格创建失败");
            }
        }

        /// <summary>
        /// 将指数配置转换为快照列表
        /// </summary>
        /// <param name="index">指数配置</param>
        /// <returns>快照列表</returns>
        private List<QuoteSnapshot> ConvertToSnapshots(GlobalIndexModel index)
        {
            // A null index gives an empty list rather than null, so LoadProducts always receives a
            // list.
            var snapshots = new List<QuoteSnapshot>();
            if (index == null)
            {
                return snapshots;
            }

            foreach (CommonIndex item in index.CommonIndexs)
            {
                // Only the codes and the display name are filled, with Name taken from the item's
                // MarketName; any other QuoteSnapshot properties keep their defaults.
                snapshots.Add(new QuoteSnapshot()
                {
                    ProdCode = item.ProdCode,
                    MarketCode = item.MarketCode,
                    Name = item.MarketName
                });
            }

            return snapshots;
        }

        /// <summary>
        /// Being async void, this cannot be awaited by callers, so every exception must be caught
        /// inside; calls that overlap can finish in any order.
        /// </summary>
        private async void GetData()
        {
            try
            {
                var globalIndexs = UserContext.CustomBlockManager.GetGlobalIndexData();
                // A missing or empty configuration clears the board by loading an empty list, then
                // logs the error.
                if (globalIndexs == null || globalIndexs.Count == 0)
                {
                    await this.quoteBoard.LoadProducts(new List<QuoteSnapshot>());
                    QuoteLogger.Logger.LogError("主要指数", "主要指数获取数据失败");
                    return;
                }

                List<QuoteSnapshot> stocks = null;
                // Picks the first configured entry whose MarketName equals the current market; it
                // is null when none matches.
                GlobalIndexModel currentIndex = globalIndexs.Where(item => item.MarketName == this.name).FirstOrDefault();
                // For "港股" and "沪深" the rows come straight from the configured index list, with no
                // adapter call.
                if (this.name == "港股" || this.name == "沪深")
                {
                    stocks = this.ConvertToSnapshots(currentIndex);
                }
                else
                {
                    // Other markets keep their codes as one comma-separated string. It is split
                    // and each piece becomes a QuoteCode with an empty first argument, e.g. "A,B"
                    // gives two codes, and the adapter's product list is fetched on a thread-pool
                    // thread before the await returns to the UI.
                    stocks = await Task.Run(() =>
                    {
                        List<QuoteCode> codes = currentIndex == null ? null : currentIndex.MarketCode.Split(',').Select(code => new QuoteCode(string.Empty, code)).ToList();
                        return (QuaberixContext.QuoteAdapter as IQuoteBase).GetProductList(codes).ToList();
                    });
                }

                await this.quoteBoard.LoadProducts(stocks);
                this.quoteBoard.SelectionMode = DataGridSelectionMode.Single;
                // Setting -1 before 0 makes the index change even when it was already 0, so each
                // load ends with a fresh selection of the first row.
                this.quoteBoard.SelectedIndex = -1;
                this.quoteBoard.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "主要指数获取数据失败");
            }
        }

        /// <summary>
        /// 列表同列
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="QuaberixQuoteMultiStockEventArgs"/> instance containing the event data.</param>
        private void OnQuaberixQuoteMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
        {
            // Wraps the board's start index and selected code in new args tied to this control's
            // own routed event, so the event bubbles as QuaberixQuoteMultiStock from this control.
            var args = new QuaberixQuoteMultiStockEventArgs(e.StartIndex, e.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
            this.OnQuaberixQuoteMultiStock(args);
        }

        /// <summary>
        /// 表格行单击
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnQuoteBoardRawClick(object sender, QuaberixQuoteEventArgs e)
        {
            // Clicks without a product, such as empty rows, raise nothing.
            if (e == null || e.Product == null)
            {
                return;
            }

            // Only the product and market codes are passed on; the rest of the row's data stays
            // with the board.
            var args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = e.Product.ProdCode,
                MarketCode = e.Product.MarketCode
            }, StockClickedEvent);
            this.OnStockClicked(args);
        }

        private void OnQuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }

            // The market is written to the shared quote list provider before the event is raised,
            // so handlers reading CurrentMarketBlockName see this board's market.
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = this.name;

            var args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = e.Product.ProdCode,
                MarketCode = e.Product.MarketCode
            }, StockDoubleClickedEvent);

            this.OnStockDoubleClicked(args);
        }

        /// <summary>
        /// Selection changes, including the reset that GetData makes after each load, raise
        /// StockClicked just as a row click does.
        /// </summary>
        private void OnQuoteBoardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }

            var args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = e.Product.ProdCode,
                MarketCode = e.Product.MarketCode
            }, StockClickedEvent);

            this.OnStockClicked(args);
        }
        /// <summary>
        /// Performs application-defined tasks associated with freeing, 
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Nothing is done when the template never supplied a board.
            if (this.quoteBoard != null)
            {
                this.quoteBoard.QuoteBoardDoubleClicked -= this.OnQuoteBoardDoubleClicked;
                this.quoteBoard.QuoteBoardRowClicked -= this.OnQuoteBoardRawClick;
                this.quoteBoard.QuoteBoardSelected -= this.OnQuoteBoardSelected;
                this.quoteBoard.QuaberixQuoteMultiStock -= this.OnQuaberixQuoteMultiStock;
                this.quoteBoard.RestoreDefaultClicked -= this.OnRestoreDefaultClicked;
                this.quoteBoard.Dispose();
            }
        }

        /// <summary>
        /// Called through CheckedCommand when a market tab is checked; a null parameter changes
        /// nothing.
        /// </summary>
        private void OnCheckedButton(object obj)
        {
            if (obj == null)
            {
                return;
            }

            this.name = obj.ToString();
            this.quoteBoard.MarketName = this.name;
            // Columns are rebuilt only when the switch crosses layout families, e.g. "港股" to
            // "其他市场一"; "其他市场一" to "美股" keeps the current columns.
            if (this.ChangeLayoutMarketName())
            {
                var quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout((MarketCategoryType)this.LayoutMaketName);
                this.quoteBoard.CreateDataGridColumns(quoteBoardLayout);
            }

            // Updated before GetData so the next switch compares against this market.
            this.selectCurrentName = this.name;
            this.GetData();
            // If behavior info is attached to this control, its module name follows the selected
            // market.
            var behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
            if (behaviorInfo != null)
            {
                behaviorInfo.MoudleName = this.name;
            }
        }
    }
}
