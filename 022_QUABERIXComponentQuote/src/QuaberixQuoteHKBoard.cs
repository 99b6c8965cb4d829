/*
 * Wraps a quote board and a block list, both found by name in this control's template, and
 * re-raises their stock events as bubbling routed events of its own. It also switches the board's
 * category and market key when a market menu item is picked. Once template content is initialized,
 * it finds the children and subscribes to their events. It then sorts the "StageCode" column
 * descending, waiting for the first ColumnLoaded if no sorted column exists yet, and fills the
 * block list from a root key chosen by IsHKBoard. _curType holds the name of the last picked menu
 * item; it is exposed through CurrentMarketName, copied to the shared quote list provider on
 * double-click and written into behavior info. Dispose undoes the board and block list
 * subscriptions, but only if the board was found.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using QUABERIX.Common.Config;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Disposable so a host can detach the handlers this control registers on its template children
    /// and dispose the inner board.
    /// </summary>
    public class QuaberixQuoteHKBoard : ComponentBase, IDisposable
    {
        /// <summary>
        /// Template child named "quoteBoard", located in OnComponentContentInitialized; it stays
        /// null if the template lacks it, and then both initialization and Dispose skip their work.
        /// </summary>
        private QuaberixQuoteBoard _board;

        /// <summary>
        /// Template child named "blockList"; its menu selections drive the board's CustomCategory
        /// and MarketMenuItemKey.
        /// </summary>
        private QuaberixQuoteBlockList _blockList;

        /// <summary>
        /// Name of the current market menu item; replaced on every menu selection and read by
        /// CurrentMarketName and the double-click handler.
        /// </summary>
        private string _curType;

        #region DependencyProperty

        /// <summary>
        /// Registered on this type so template bindings can reach it; its default is 0.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(QuaberixQuoteHKBoard), new PropertyMetadata(0));
        /// <summary>
        /// Registered with no default metadata, so it is null until set.
        /// </summary>
        public static readonly DependencyProperty CustomMarketMenuConfigKeyProperty =
            DependencyProperty.Register("CustomMarketMenuConfigKey", typeof(String), typeof(QuaberixQuoteHKBoard));
        public static readonly DependencyProperty ShowMoreButtonProperty =
            DependencyProperty.Register("ShowMoreButton", typeof(Boolean), typeof(QuaberixQuoteHKBoard), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowAddButtonProperty =
            DependencyProperty.Register("ShowAddButton", typeof(Boolean), typeof(QuaberixQuoteHKBoard), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true and has no change callback, so only its value at template
        /// initialization picks the block list root; later menu selections read it again when
        /// choosing a category.
        /// </summary>
        public static readonly DependencyProperty IsHKBoardProperty =
            DependencyProperty.Register("IsHKBoard", typeof(Boolean), typeof(QuaberixQuoteHKBoard), new PropertyMetadata(true));
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// 报价盘自定义右键菜单配置项Key名
        /// </summary>
        public String CustomMarketMenuConfigKey
        {
            get { return (String)GetValue(CustomMarketMenuConfigKeyProperty); }
            set { SetValue(CustomMarketMenuConfigKeyProperty, value); }
        }

        /// <summary>
        /// 跳转更多功能显示开关，默认隐藏
        /// </summary>
        public bool ShowMoreButton
        {
            get { return (bool)GetValue(ShowMoreButtonProperty); }
            set { SetValue(ShowMoreButtonProperty, value); }
        }

        /// <summary>
        /// 新建自选按钮显示开关，默认隐藏
        /// </summary>
        public bool ShowAddButton
        {
            get { return (bool)GetValue(ShowAddButtonProperty); }
            set { SetValue(ShowAddButtonProperty, value); }
        }
        /// <summary>
        /// 行情看盘窗口是否为港股报价
        /// </summary>
        [Description("是否是港股报价")]
        public bool IsHKBoard
        {
            get { return (bool)GetValue(IsHKBoardProperty); }
            set { SetValue(IsHKBoardProperty, value); }
        }

        /// <summary>
        /// Returns the constructor's literal until the first menu selection, and after that the
        /// selected item's name.
        /// </summary>
        public string CurrentMarketName
        {
            get
            {
                return _curType;
            }
        }

        #endregion


        #region RoutedEvent

        /// <summary>
        /// 股票双击事件
        /// </summary>
        [Description("股票列表双击事件")]
        public event QuaberixQuoteEventHandler StockDoubleClicked
        {
            // Handlers are attached to the routed event itself, so they receive it as it bubbles
            // up from this element.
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
        /// 股票双击事件
        /// </summary>
        public static readonly RoutedEvent StockDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("StockDoubleClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteHKBoard));
        /// <summary>
        /// 股票双击事件
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
        {
            // Raises whatever RoutedEvent the args carry; the double-click handler builds them
            // with StockDoubleClickedEvent.
            RaiseEvent(args);
        }


        /// <summary>
        /// 股票单击事件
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
        /// 股票单机事件
        /// </summary>
        public static readonly RoutedEvent StockClickedEvent =
            EventManager.RegisterRoutedEvent("StockClicked", RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteHKBoard));
        /// <summary>
        /// 触发单击事件
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
        {
            // Both the row-click and the selection handlers raise through here, so a StockClicked
            // subscriber cannot tell which of the two it was.
            RaiseEvent(args);
        }

        /// <summary>
        /// 报价盘多股同列事件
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
        /// 报价盘多股同列事件
        /// </summary>
        public static readonly RoutedEvent QuaberixQuoteMultiStockEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteMultiStock", RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteHKBoard));
        /// <summary>
        /// 触发报价盘多股同列事件
        /// </summary>
        /// <param name="args"></param>
        protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
        {
            // Args arrive tagged with QuaberixQuoteMultiStockEvent by the handler that forwards
            // the board's event.
            RaiseEvent(args);
        }

        #endregion

        static QuaberixQuoteHKBoard()
        {
            // Points the default style key at this type so the control template is looked up under
            // QuaberixQuoteHKBoard, not under ComponentBase.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteHKBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteHKBoard)));
        }

        /// <summary>
        /// Starts _curType at a literal name so CurrentMarketName has a value before any menu item
        /// is picked.
        /// </summary>
        public QuaberixQuoteHKBoard()
        {
            _curType = @"自选";
            DesignerProperties.GetIsInDesignMode(this);
        }

        /// <summary>
        /// Runs the base first so the template children exist before they are looked up. The
        /// default sort is applied at once if the board already has a sorted column; otherwise it
        /// waits for _colLoaded.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            // Both lookups match by type and name; if the board is missing the method returns
            // early, leaving no handlers to remove later.
            _board = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBoard>(this, "quoteBoard");
            _blockList = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBlockList>(this, "blockList");
            if (_board == null)
            {
                return;
            }

            // 注册事件
            _blockList.MenuItemSelected += new MenuItemSelectedEventHandler(_MarketMenuItemSelected);

            // Each board event is turned into fresh args carrying this control's routed event, so
            // listeners see it raised by this control.
            _board.QuoteBoardSelected += new QuaberixQuoteEventHandler(_board_QuoteBoardSelected);
            _board.QuoteBoardRowClicked += new QuaberixQuoteEventHandler(_board_QuoteBoardRowClicked);
            _board.QuoteBoardDoubleClicked += new QuaberixQuoteEventHandler(_board_QuoteBoardDoubleClicked);
            _board.QuaberixQuoteMultiStock += new QuaberixQuoteMultiStockEventHandler(_QuoteBoard_QuaberixQuoteMultiStock);
            // 排序舞台号列
            if (_board.SortedColumn == null)
                _board.ColumnLoaded += _colLoaded;
            else
                _board.SortedColumn.SortDirection = ListSortDirection.Descending;
            // The two root keys here are the same literals that _MarketMenuItemSelected later
            // treats as watchlist items.
            if (IsHKBoard)
            {
                _blockList.InitAllItemsSource("港股自选");
            }
            else
            {
                _blockList.InitAllItemsSource("自选揉");
            }
        }

        /// <summary>
        /// 设置默认排序列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _colLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so only the first ColumnLoaded sets the default sort.
            _board.ColumnLoaded -= _colLoaded;
            // Takes the column whose SortMemberPath is "StageCode", then sorts by that path
            // descending.
            _board.SortedColumn = _board.Columns.FirstOrDefault(dc => dc.SortMemberPath.Equals("StageCode"));
            _board.SetSortDirectionAndSort("StageCode", ListSortDirection.Descending);
        }

        private void _QuoteBoard_QuaberixQuoteMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
        {
            // Only the start index and selected code are copied into new args bound to this
            // control's multi-stock event.
            QuaberixQuoteMultiStockEventArgs args = new QuaberixQuoteMultiStockEventArgs(e.StartIndex, e.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
            OnQuaberixQuoteMultiStock(args);
        }

        private void _board_QuoteBoardRowClicked(object sender, QuaberixQuoteEventArgs e)
        {
            // Events without a product are dropped and nothing is raised.
            if (e == null || e.Product == null)
            {
                return;
            }
            // Only product code and market code are copied into a new QuoteCode.
            QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = e.Product.ProdCode,
                MarketCode = e.Product.MarketCode
            }, StockClickedEvent);
            OnStockClicked(args);
        }

        private void _MarketMenuItemSelected(object sender, MenuItemSelectedEventArgs e)
        {
            // Stored first so CurrentMarketName and the behavior info below reflect the new item.
            _curType = e.MenuKey.MenuItemName;
            // Example: with IsHKBoard true, picking "沪市A股" or either root key clears
            // CustomCategory to an empty string, while any other item sets "港股". With IsHKBoard
            // false, every item sets the non-HK root literal.
            if (IsHKBoard)
            {
                if (e.MenuKey.MenuItemName == "沪市A股" || e.MenuKey.MenuItemName == "自选揉" || e.MenuKey.MenuItemName == "港股自选")
                {
                    _board.CustomCategory = string.Empty;
                }
                else
                {
                    _board.CustomCategory = "港股";
                }
            }
            else
            {
                _board.CustomCategory = "自选揉";
            }
            _board.MarketMenuItemKey = e.MenuKey;

            // 埋点部分
            BehaviorInfo boardInfo = BehaviorProperties.GetBehaviorInfo(this);
            // Behavior info may not be attached; when it is, its module name follows the current
            // item.
            if (boardInfo != null)
            {
                boardInfo.MoudleName = _curType;
            }
        }

        private void _board_QuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }
            // Set before raising, so StockDoubleClicked handlers can read from the shared provider
            // which block the stock came from.
            UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = _curType;
            var args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = e.Product.ProdCode,
                MarketCode = e.Product.MarketCode
            }, StockDoubleClickedEvent);
            OnStockDoubleClicked(args);
        }

        /// <summary>
        /// A selection change raises StockClicked exactly as a row click does.
        /// </summary>
        private void _board_QuoteBoardSelected(object sender, QuaberixQuoteEventArgs e)
        {
            if (e == null || e.Product == null)
            {
                return;
            }
            QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode()
            {
                ProdCode = e.Product.ProdCode,
                MarketCode = e.Product.MarketCode
            }, StockClickedEvent);
            OnStockClicked(args);
        }

        /// <summary>
        /// Removes each board and block list handler added at initialization, then disposes the
        /// board; does nothing if the board was never found.
        /// </summary>
        public void Dispose()
        {
            if (_board != null)
            {
                _blockList.MenuItemSelected -= _MarketMenuItemSelected;
                _board.QuoteBoardRowClicked -= _board_QuoteBoardRowClicked;
                _board.QuoteBoardDoubleClicked -= _board_QuoteBoardDoubleClicked;
                _board.QuoteBoardSelected -= _board_QuoteBoardSelected;
                _board.QuaberixQuoteMultiStock -= _QuoteBoard_QuaberixQuoteMultiStock;
                _board.Dispose();
            }
        }
    }
}
