/*
 * A WPF composite control that finds an index quote board and a block list inside its template. It
 * re-raises their click, selection, double-click and multi-stock notifications as its own bubbling
 * routed events. Block menu selections switch the board's market. The first selection awaits
 * loading of the market and then sorts and selects the first row, while later selections only
 * replace the board's market key. The last selected name and code are kept in fields and are used
 * both to ignore repeated selections and to record the block on double-click.
 */
using QUABERIX.Common;
using QUABERIX.Common.Config;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Common.Model;
using QUABERIX.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
	public class QuaberixQuoteFundIndexBoard : ComponentBase
	{
		private QuaberixQuoteBoard _indexBoard;

		private QuaberixQuoteBlockList _blockList;

		private string _marketName;

		private string _marketCode;

		/// <summary>
		/// Registered in the static constructor as an int with a default of 0.
		/// </summary>
		public static readonly DependencyProperty SelectedIndexProperty;

		/// <summary>
		/// The events are registered with Bubble routing, so handlers on ancestor elements receive
		/// them once this control raises them.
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
		/// The default-style-key override makes WPF apply the style keyed to this class, whose
		/// template must hold the named children looked up in OnComponentContentInitialized.
		/// </summary>
		static QuaberixQuoteFundIndexBoard()
		{
			SelectedIndexProperty = DependencyProperty.Register(QuoteStrings.Get(29176), typeof(int), typeof(QuaberixQuoteFundIndexBoard), new PropertyMetadata(0));
			StockDoubleClickedEvent = EventManager.RegisterRoutedEvent(QuoteStrings.Get(32978), RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteFundIndexBoard));
			StockClickedEvent = EventManager.RegisterRoutedEvent(QuoteStrings.Get(52826), RoutingStrategy.Bubble, typeof(QuaberixQuoteEventHandler), typeof(QuaberixQuoteFundIndexBoard));
			QuaberixQuoteMultiStockEvent = EventManager.RegisterRoutedEvent(QuoteStrings.Get(52854), RoutingStrategy.Bubble, typeof(QuaberixQuoteMultiStockEventHandler), typeof(QuaberixQuoteFundIndexBoard));
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteFundIndexBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteFundIndexBoard)));
		}

		public QuaberixQuoteFundIndexBoard()
		{
			DesignerProperties.GetIsInDesignMode(this);
		}

		/// <summary>
		/// If the named board isn't found, nothing is wired and the category and list are left
		/// untouched.
		/// </summary>
		protected override void OnComponentContentInitialized(RoutedEventArgs e)
		{
			base.OnComponentContentInitialized(e);
			_indexBoard = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBoard>(this, QuoteStrings.Get(53212));
			_blockList = VisualTreeOper.FindFirstVisualChild<QuaberixQuoteBlockList>(this, QuoteStrings.Get(53254));
			if (_indexBoard == null)
			{
				return;
			}
			_indexBoard.QuoteBoardSelected += OnIndexBoardSelected;
			_indexBoard.QuoteBoardDoubleClicked += OnIndexBoardDoubleClicked;
			_indexBoard.QuoteBoardRowClicked += OnIndexBoardRowClicked;
			_indexBoard.QuaberixQuoteMultiStock += OnIndexBoardMultiStock;
			_blockList.MenuItemSelected += OnBlockMenuItemSelected;
			// The category is fixed once here, unlike selection-driven category changes, so every
			// market shown in this board uses it.
			_indexBoard.CustomCategory = QuoteStrings.Get(9410);
			// Filling happens last, after MenuItemSelected is attached, so if filling selects an
			// item, the handler already receives it.
			_blockList.InitAllItemsSource(QuoteStrings.Get(53304));
		}

		/// <summary>
		/// A selection whose name and code both match the stored values does nothing. The fields
		/// are still null before the first selection, so the first one always passes this check and
		/// takes the awaited branch. The fields are updated only after the await completes.
		/// </summary>
		private async void OnBlockMenuItemSelected(object sender, MenuItemSelectedEventArgs e)
		{
			if (_marketName != e.MenuKey.MenuItemName || _marketCode != e.MenuKey.MenuItemMarketCode)
			{
				if (string.IsNullOrEmpty(_marketName))
				{
					// Awaiting lets the market load finish before sorting, so SortAndSelectFirst
					// works on the new rows.
					await _indexBoard.SetMarketMenuItem(e.MenuKey);
					_indexBoard.SortAndSelectFirst(QuoteStrings.Get(428));
				}
				else
				{
					_indexBoard.MarketMenuItemKey = e.MenuKey;
				}
				_marketName = e.MenuKey.MenuItemName;
				_marketCode = e.MenuKey.MenuItemMarketCode;
				// Only the name is forwarded to the board, and the same name is stored as the
				// behaviour module name.
				_indexBoard.MarketName = _marketName;
				BehaviorInfo behaviorInfo = BehaviorProperties.GetBehaviorInfo(this);
				if (behaviorInfo != null)
				{
					behaviorInfo.MoudleName = _marketName;
				}
			}
		}

		/// <summary>
		/// Row clicks and selections both end up as StockClicked, so listeners cannot tell which
		/// one caused it.
		/// </summary>
		private void OnIndexBoardRowClicked(object sender, QuaberixQuoteEventArgs e)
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
		/// Returns silently when the args or the product are missing, so no event is raised for an
		/// empty row.
		/// </summary>
		private void OnIndexBoardDoubleClicked(object sender, QuaberixQuoteEventArgs e)
		{
			if (e == null || e.Product == null)
			{
				return;
			}
			// Records the current block before raising the event.
			UserContext.CurrentQuoteListProvider.CurrentMarketBlockName = _marketName;
			QuaberixQuoteEventArgs args = new QuaberixQuoteEventArgs(new QuoteCode
			{
				ProdCode = e.Product.ProdCode,
				MarketCode = e.Product.MarketCode
			}, StockDoubleClickedEvent);
			OnStockDoubleClicked(args);
		}

		private void OnIndexBoardSelected(object sender, QuaberixQuoteEventArgs e)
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
		/// Copies the start index and selected code into new args that carry this control's event
		/// identifier, so the event bubbles from here.
		/// </summary>
		private void OnIndexBoardMultiStock(object sender, QuaberixQuoteMultiStockEventArgs e)
		{
			QuaberixQuoteMultiStockEventArgs args = new QuaberixQuoteMultiStockEventArgs(e.StartIndex, e.SelectQuoteCode, QuaberixQuoteMultiStockEvent);
			OnQuaberixQuoteMultiStock(args);
		}

		/// <summary>
		/// Removes the handlers added during initialisation and disposes the board. Nothing is done
		/// when the board was never found.
		/// </summary>
		public void Dispose()
		{
			if (_indexBoard != null)
			{
				_blockList.MenuItemSelected -= OnBlockMenuItemSelected;
				_indexBoard.QuoteBoardRowClicked -= OnIndexBoardRowClicked;
				_indexBoard.QuoteBoardDoubleClicked -= OnIndexBoardDoubleClicked;
				_indexBoard.QuoteBoardSelected -= OnIndexBoardSelected;
				_indexBoard.QuaberixQuoteMultiStock -= OnIndexBoardMultiStock;
				_indexBoard.Dispose();
			}
		}
	}
}
