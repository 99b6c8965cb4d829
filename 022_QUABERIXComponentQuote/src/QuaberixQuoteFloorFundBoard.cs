/*
 * A WPF composite control that locates a quote board and a block list inside its own template. It
 * re-raises the board's selection, row-click, double-click and multi-stock notifications as its
 * own bubbling routed events, so an ancestor can listen without knowing about the inner board.
 * When a block menu item is chosen, the board is switched to that market, and the chosen name and
 * code are kept in two fields that double-click later copies into the user context. On each
 * quote-server connection, work is queued at idle priority that clears the board's market key and
 * refills the block list, so the next selection sorts again. OnComponentContentInitialized wires
 * everything up, and Dispose undoes it.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Common;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using QUABERIX.QuoteAdapter.QuoteCommon;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace QUABERIX.Component.Quote
{
	public class QuaberixQuoteFloorFundBoard : ComponentBase, IDisposable
	{
		private QuaberixQuoteBoard _quoteBoard;

		private QuaberixQuoteBlockList _blockList;

		/// <summary>
		/// Starts from a fixed string in the constructor and is overwritten by every block menu
		/// selection.
		/// </summary>
		private string _marketCode;

		/// <summary>
		/// Holds the current block name; each menu selection replaces it, and double-click writes
		/// it into UserContext.
		/// </summary>
		private string _marketName;

		/// <summary>
		/// Registered in the static constructor as an int with a default of 0.
		/// </summary>
		public static readonly DependencyProperty SelectedIndexProperty;

		/// <summary>
		/// All three routed events bubble, so a handler attached on any ancestor element receives
		/// them after this control raises them.
		/// </summary>
		public static readonly RoutedEvent StockDoubleClickedEvent;

		public static readonly RoutedEvent StockClickedEvent;

		public static readonly RoutedEvent QuaberixQuoteMultiStockEvent;

		public int SelectedIndex
		{
			get
			{
				return (int)GetValue(SelectedIndexProperty);
			}
			set
			{
				SetValue(SelectedIndexProperty, value);
			}
		}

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
		/// RaiseEvent routes by the identifier stored in the args, so callers must build the args
		/// with StockDoubleClickedEvent.
		/// </summary>
		protected virtual void OnStockDoubleClicked(QuaberixQuoteEventArgs args)
		{
			RaiseEvent(args);
		}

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

		protected virtual void OnStockClicked(QuaberixQuoteEventArgs args)
		{
			RaiseEvent(args);
		}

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

		protected virtual void OnQuaberixQuoteMultiStock(QuaberixQuoteMultiStockEventArgs args)
		{
			RaiseEvent(args);
		}

		/// <summary>
		/// Runs once per type. Overriding the default style key makes WPF apply the style keyed to
		/// this class, and that style's template has to contain the named board and block list that
		/// are searched for later.
		/// </summary>
		static QuaberixQuoteFloorFundBoard()
		{
			SelectedIndexProperty = DependencyProperty.Register(QuoteStrings.Get(29176), typeof(int), typeof(QuaberixQuoteFloorFundBoard), new PropertyMetadata(0));
			StockDoubleClickedEvent = EventManager.RegisterRoutedEvent(QuoteStrings.Get(32978), RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteFloorFundBoard));
			StockClickedEvent = EventManager.RegisterRoutedEvent(QuoteStrings.Get(52826), RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteFloorFundBoard));
			QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent(QuoteStrings.Get(52854), RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteFloorFundBoard));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteFloorFundBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteFloorFundBoard)));
		}

		public QuaberixQuoteFloorFundBoard()
		{
			_marketCode = QuoteStrings.Get(8382);
			_marketName = QuoteStrings.Get(8900);
			DesignerProperties.GetIsInDesignMode(this);
		}

		/// <summary>
		/// The adapter's OnConnected is subscribed before the null check. If the named board is
		/// missing, the method returns with no board or list events wired, but the connection
		/// callback is still live.
		/// </summary>
		protected override void OnComponentContentInitialized(RoutedEventArgs e)
		{
			base.OnComponentContentInitialized(e);
			((IQuoteBase)QuaberixContext.QuoteAdapter).OnConnected += OnQuoteServerConnected;
			_quoteBoard = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBoard>(this, QuoteStrings.Get(52894));
			_blockList = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBlockList>(this, QuoteStrings.Get(52918));
			if (_quoteBoard == null)
			{
				return;
			}
			// If the board has already finished initialising, its ComponentInitialized has already
			// fired, so the column setup is called directly instead of waiting for an event that
			// would never come.
			if (_quoteBoard.IsComponentContentInitialized)
			{
				OnQuoteBoardInitialized(null, null);
			}
			else
			{
				_quoteBoard.ComponentInitialized += OnQuoteBoardInitialized;
			}
			_blockList.MenuItemSelected += OnBlockMenuItemSelected;
			_quoteBoard.QuoteBoardSelected += OnQuoteBoardSelected;
			_quoteBoard.QuoteBoardRowClicked += OnQuoteBoardRowClicked;
			_quoteBoard.QuoteBoardDoubleClicked += OnQuoteBoardDoubleClicked;
			_quoteBoard.QuaberixQuoteMultiStock += OnQuoteBoardMultiStock;
			// The list is filled only after MenuItemSelected is attached, so if filling selects an
			// item, OnBlockMenuItemSelected already receives it.
			_blockList.InitAllItemsSource(QuoteStrings.Get(52950));
		}

		private void OnQuoteServerConnected(object sender, ServerInfo info, SessionStatus status)
		{
			// BeginInvoke queues the reload on this control's dispatcher and returns at once.
			// ApplicationIdle delays it until the UI has no higher-priority work.
			base.Dispatcher.BeginInvoke(new Action(ReloadBlockList), DispatcherPriority.ApplicationIdle);
		}

		private void OnQuoteBoardMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
		{
			// New args carry this control's event identifier, so the notification bubbles from
			// this control rather than from the inner board.
			QuaberixQuoteMultiStockEventArgs args = new QuaberixQuoteMultiStockEventArgs(e.StartIndex, e.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
			OnQuaberixQuoteMultiStock(args);
		}

		/// <summary>
		/// Both row clicks and board selection raise StockClicked, so a listener sees one
		/// StockClicked for each of them.
		/// </summary>
		private void OnQuoteBoardRowClicked(object sender, QuaberixQuoteEventArgs e)
		{
			if (e != null && e.Product != null)
			{
				QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode
				{
					ProdCode = e.Product.ProdCode,
					MarketCode = e.Product.MarketCode
				}, StockClickedEvent);
				OnStockClicked(args);
			}
		}

		/// <summary>
		/// Column layout comes from configuration for a fixed category. Any exception is logged and
		/// swallowed, which leaves the board with whatever columns it had before.
		/// </summary>
		private void OnQuoteBoardInitialized(object sender, RoutedEventArgs e)
		{
			try
			{
				QuaberixQuoteBoardLayout quoteBoardLayout = ComponentFieldsConfigOper.Instance.GetQuoteBoardLayout((MarketCategoryType)QuoteStrings.Get(52956));
				_quoteBoard.CreateDataGridColumns(quoteBoardLayout);
			}
			catch
			{
				QuoteLogger.Logger.LogError(QuoteStrings.Get(52972), QuoteStrings.Get(53008));
			}
		}

		private void OnBlockMenuItemSelected(object sender, MenuItemSelectedEventArgs e)
		{
			_marketName = e.MenuKey.MenuItemName;
			_marketCode = e.MenuKey.MenuItemMarketCode;
			_quoteBoard.MarketName = _marketName;
			// The key is checked before it is reassigned below, so the sort runs only on the first
			// selection after load, or after ReloadBlockList has cleared the key.
			if (_quoteBoard.MarketMenuItemKey == null)
			{
				_quoteBoard.Sort(QuoteStrings.Get(428));
			}
			// One specific menu item name selects one category string; every other item gets the
			// default category.
			_quoteBoard.CustomCategory = ((e.MenuKey.MenuItemName == QuoteStrings.Get(53180)) ? QuoteStrings.Get(53194) : QuoteStrings.Get(52956));
			_quoteBoard.MarketMenuItemKey = e.MenuKey;
			BehaviorInfo behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
			if (behaviorInfo != null)
			{
				behaviorInfo.MoudleName = _marketName;
			}
		}

		private void OnQuoteBoardDoubleClicked(object sender, QuaberixQuoteEventArgs e)
		{
			if (e == null || e.Product == null)
			{
				return;
			}
			UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = _marketName;
			QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode
			{
				ProdCode = e.Product.ProdCode,
				MarketCode = e.Product.MarketCode
			}, StockDoubleClickedEvent);
			OnStockDoubleClicked(args);
		}

		private void OnQuoteBoardSelected(object sender, QuaberixQuoteEventArgs e)
		{
			if (e != null && e.Product != null)
			{
				QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode
				{
					ProdCode = e.Product.ProdCode,
					MarketCode = e.Product.MarketCode
				}, StockClickedEvent);
				OnStockClicked(args);
			}
		}

		/// <summary>
		/// Detaches only the board and list handlers added in OnComponentContentInitialized, then
		/// disposes the board. The adapter callback is removed even when no board was found.
		/// </summary>
		public void Dispose()
		{
			if (_quoteBoard != null)
			{
				_blockList.MenuItemSelected -= OnBlockMenuItemSelected;
				_quoteBoard.QuoteBoardRowClicked -= OnQuoteBoardRowClicked;
				_quoteBoard.QuoteBoardDoubleClicked -= OnQuoteBoardDoubleClicked;
				_quoteBoard.QuoteBoardSelected -= OnQuoteBoardSelected;
				_quoteBoard.QuaberixQuoteMultiStock -= OnQuoteBoardMultiStock;
				_quoteBoard.Dispose();
			}
			((IQuoteBase)QuaberixContext.QuoteAdapter).OnConnected -= OnQuoteServerConnected;
		}

		/// <summary>
		/// Clearing MarketMenuItemKey makes the next OnBlockMenuItemSelected take its sort branch.
		/// Both fields are null-checked because initialisation may have returned early.
		/// </summary>
		private void ReloadBlockList()
		{
			if (_quoteBoard != null)
			{
				_quoteBoard.MarketMenuItemKey = null;
			}
			if (_blockList != null)
			{
				_blockList.InitAllItemsSource(QuoteStrings.Get(52950));
			}
		}
	}
}
