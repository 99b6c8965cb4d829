/*
 * Shows, in a WPF grid, the latest unmatched buy and sell entrusts of one instrument, with one row
 * per bond trade type. When StockCodeKey is set, or when the template finishes loading,
 * StockCodeKeyChanged runs. It reads a snapshot to get the price precision, clears the rows and
 * subscribes to L1 order pushes for that code. Each matching push is posted to the dispatcher, and
 * BindOrders rewrites EntrustSource in place. Reconnect and market-initialised events release the
 * subscription, blank the stockCodeKey field and rerun the switch. That field, not the
 * StockCodeKey property, holds the code actually subscribed, and Dispose releases it.
 */
namespace QUABERIX.Component.Quote
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using HSUCF.Log;
	using QUABERIX.Adapter.Quote;
	using QUABERIX.Common.Controls;
	using QUABERIX.Common.Models;
	using QUABERIX.Component.Quote.Common;
	using QUABERIX.Core;

	/// <summary>
	/// QuaberixQuoteBondUnMatchEntrust
	/// </summary>
	public class QuaberixQuoteBondUnMatchEntrust : ComponentBase, IDisposable
	{
		/// <summary>
		/// 组件标识
		/// </summary>
		public static new readonly DependencyProperty StockCodeKeyProperty =
			DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteBondUnMatchEntrust), new PropertyMetadata(null, new PropertyChangedCallback(StockCodeKeyChangedCallback)));

		/// <summary>
		/// 实还质押式回购交易数据源
		/// </summary>
		public static readonly DependencyProperty EntrustSourceProperty =
			DependencyProperty.Register("EntrustSource", typeof(ObservableCollection<BondUnMatchEntrustVM>), typeof(QuaberixQuoteBondUnMatchEntrust));

		/// <summary>
		/// 空值显示
		/// </summary>
		public static readonly DependencyProperty NullDisplayStringProperty =
			DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteBondUnMatchEntrust), new PropertyMetadata("-"));

		/// <summary>
		/// 数据上涨显示画笔
		/// </summary>
		public static readonly DependencyProperty ValueUpBrushProperty =
			DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondUnMatchEntrust), new UIPropertyMetadata(Brushes.Red));

		/// <summary>
		/// 数据下跌显示画笔
		/// </summary>
		public static readonly DependencyProperty ValueDownBrushProperty =
			DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondUnMatchEntrust), new UIPropertyMetadata(Brushes.Green));

		/// <summary>
		/// 数据正常显示画笔
		/// </summary>
		public static readonly DependencyProperty NormalValueBrushProperty =
			DependencyProperty.Register("NormalValueBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteBondUnMatchEntrust), new UIPropertyMetadata(Brushes.White));

		/// <summary>
		/// 行高度
		/// </summary>
		public static readonly DependencyProperty ItemRowHeightProperty =
			DependencyProperty.Register("ItemRowHeight", typeof(double), typeof(QuaberixQuoteBondUnMatchEntrust), new PropertyMetadata(24.0));

		/// <summary>
		/// 视图管理
		/// </summary>
		private readonly QuoteBoardViewManager viewManager = new QuoteBoardViewManager();

		/// <summary>
		/// 价格精度
		/// </summary>
		private int Precision = 3;

		/// <summary>
		/// 当前品种Key
		/// </summary>
		private QuoteCode stockCodeKey;

		/// <summary>
		/// 取消令牌源
		/// </summary>
		private CancellationTokenSource cancelTokenSource = new CancellationTokenSource();

		/// <summary>
		/// 行情表格
		/// </summary>
		private EvnoRioGrid quoteBoardTable;

		/// <summary>
		/// 行情表格中Scroll
		/// </summary>
		private System.Windows.Controls.Primitives.ScrollBar quoteBoardScroll;

		/// <summary>
		/// 行情表格中行组
		/// </summary>
		private System.Windows.Controls.Primitives.DataGridRowsPresenter quoteBoardRowsPresenter;

		/// <summary>
		/// 行次交易类型
		/// </summary>
		private List<BondTradeType> EntrustTradeTypes = new List<BondTradeType>
			{
				BondTradeType.质押式回购实还交易,
				BondTradeType.科创板基础设施公募REIT份额实还交易,
				BondTradeType.质押券申报,
			};

		/// <summary>
		/// Initializes static members of the <see cref="QuaberixQuoteBondUnMatchEntrust"/> class.
		/// </summary>
		static QuaberixQuoteBondUnMatchEntrust()
		{
			// Points the default style key at this type so the control uses its own theme
			// template, which must provide the PART_DataGrid, rowsHost and PART_VerticalScrollBar
			// parts looked up on initialisation.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondUnMatchEntrust), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondUnMatchEntrust)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaberixQuoteBondUnMatchEntrust"/> class.
		/// </summary>
		public QuaberixQuoteBondUnMatchEntrust()
		{
			// Each instance gets its own collection because the dependency property has no default
			// value; without this, BindOrders and StockCodeKeyChanged would dereference null.
			this.EntrustSource = new ObservableCollection<BondUnMatchEntrustVM>();

			// From construction on, the adapter's events hold a reference to this control; Dispose
			// is the only place these three handlers are removed.
			QuaberixContext.QuoteAdapter.OnL1OrderPublish += this.QuoteAdapterOnL1OrderPublish;
			QuaberixContext.QuoteAdapter.OnMarketInitialized += this.QuoteAdapter_OnMarketInitialized;
			QuaberixContext.QuoteAdapter.OnConnected += this.QuoteAdapter_OnConnected;
		}

		/// <summary>
		/// 视图管理
		/// </summary>
		public QuoteBoardViewManager ViewManager
		{
			get { return this.viewManager; }
		}

		/// <summary>
		/// 标识（品种，市场）
		/// </summary>
		public QuoteCode StockCodeKey
		{
			get
			{
				return (QuoteCode)this.GetValue(StockCodeKeyProperty);
			}

			set
			{
				this.SetValue(StockCodeKeyProperty, value);
			}
		}

		/// <summary>
		/// 委托数据源
		/// </summary>
		public ObservableCollection<BondUnMatchEntrustVM> EntrustSource
		{
			get
			{
				return (ObservableCollection<BondUnMatchEntrustVM>)this.GetValue(EntrustSourceProperty);
			}

			set
			{
				this.SetValue(EntrustSourceProperty, value);
			}
		}

		/// <summary>
		/// 空值显示
		/// </summary>
		public string NullDisplayString
		{
			get
			{
				return (string)this.GetValue(NullDisplayStringProperty);
			}

			set
			{
				this.SetValue(NullDisplayStringProperty, value);
			}
		}

		/// <summary>
		/// 数据上涨显示画笔
		/// </summary>
		public SolidColorBrush ValueUpBrush
		{
			get
			{
				return (SolidColorBrush)this.GetValue(ValueUpBrushProperty);
			}

			set
			{
				this.SetValue(ValueUpBrushProperty, value);
			}
		}

		/// <summary>
		/// 数据下跌显示画笔
		/// </summary>
		public SolidColorBrush ValueDownBrush
		{
			get
			{
				return (SolidColorBrush)this.GetValue(ValueDownBrushProperty);
			}

			set
			{
				this.SetValue(ValueDownBrushProperty, value);
			}
		}

		/// <summary>
		/// 数据正常显示画笔
		/// </summary>
		public SolidColorBrush NormalValueBrush
		{
			get
			{
				return (SolidColorBrush)this.GetValue(NormalValueBrushProperty);
			}

			set
			{
				this.SetValue(NormalValueBrushProperty, value);
			}
		}

		/// <summary>
		/// 行高度
		/// </summary>
		public double ItemRowHeight
		{
			get
			{
				return (double)this.GetValue(ItemRowHeightProperty);
			}

			set
			{
				this.SetValue(ItemRowHeightProperty, value);
			}
		}

		/// <summary>
		/// 组件组特性变更回调
		/// </summary>
		/// <param name="sender">调用对象</param>
		/// <param name="e">事件参数</param>
		private static void StockCodeKeyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			QuaberixQuoteBondUnMatchEntrust control = sender as QuaberixQuoteBondUnMatchEntrust;
			// Changes made before the template is initialised are ignored here;
			// OnComponentContentInitialized replays the current StockCodeKey once the parts exist.
			if (control != null && control.IsComponentContentInitialized)
			{
				control.StockCodeKeyChanged(e.NewValue as QuoteCode);
			}
		}

		/// <summary>
		/// 加载完成后回调
		/// </summary>
		/// <param name="e">事件对象</param>
		protected override void OnComponentContentInitialized(RoutedEventArgs e)
		{
			base.OnComponentContentInitialized(e);

			// Each template part is required and a missing one throws, so a restyled template must
			// keep these names.
			this.quoteBoardTable = VisualTreeOper.FindFirstVisualChild<EvnoRioGrid>(this, "PART_DataGrid");
			if (this.quoteBoardTable == null)
			{
				throw new ArgumentNullException("PART_DataGrid", "DataGrid Null");
			}

			this.quoteBoardRowsPresenter = VisualTreeOper.FindFirstVisualChild<DataGridRowsPresenter>(this, "rowsHost");
			if (this.quoteBoardRowsPresenter == null)
			{
				throw new ArgumentNullException("rowsHost", "DataGridRowsPresenter Null");
			}

			// Row height is recomputed on every resize of the rows area, and once directly below
			// for the initial size.
			this.quoteBoardRowsPresenter.SizeChanged += this.quoteBoardRowsPresenter_SizeChanged;

			this.quoteBoardScroll = VisualTreeOper.FindFirstVisualChild<ScrollBar>(this, "PART_VerticalScrollBar");
			if (this.quoteBoardScroll == null)
			{
				throw new ArgumentNullException("PART_VerticalScrollBar", "ScrollBar Null");
			}

			this.UpdateRows();

			// 初始设置品种编号
			this.StockCodeKeyChanged(this.StockCodeKey);
		}

		/// <summary>
		/// 订阅的L1数据推送时，进行回调
		/// </summary>
		/// <param name="sender">发送源</param>
		/// <param name="snap">配对成交</param>
		private void QuoteAdapterOnL1OrderPublish(object sender, OrderSnap snap)
		{
			// Pushes come for every subscribed code, so only those matching the subscribed key's
			// ProdCode and Mic are bound; the work is posted to the dispatcher because
			// EntrustSource is bound to the UI and must change on its thread.
			if (this.stockCodeKey != null && snap.ProdCode == this.stockCodeKey.ProdCode && snap.Mic == this.stockCodeKey.Mic)
			{
				this.Dispatcher.BeginInvoke(
				System.Windows.Threading.DispatcherPriority.Background,
				new Action(() => { this.BindOrders(snap); }));
			}
		}

		/// <summary>
		/// 重新连接行情服务器回调
		/// </summary>
		/// <param name="sender">调用对象</param>
		/// <param name="serverInfo">行情服务器配置</param>
		/// <param name="sessionStatus">连接状态</param>
		private void QuoteAdapter_OnConnected(object sender, ServerInfo serverInfo, SessionStatus sessionStatus)
		{
			try
			{
				// The resubscribe is queued at ApplicationIdle on the UI thread; an exception from
				// posting it is ignored.
				this.Dispatcher.BeginInvoke(new Action(() => { this.QuoteAdapter_OnConnectedAsync(); }), System.Windows.Threading.DispatcherPriority.ApplicationIdle, new object[] { });
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// 初始化行情回调
		/// </summary>
		/// <param name="sender">调用对象</param>
		/// <param name="serverInfo">行情服务器配置</param>
		/// <param name="marketInfo">商品信息</param>
		private void QuoteAdapter_OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
		{
			this.Dispatcher.BeginInvoke(
				new Action(() =>
					{
						if (this.stockCodeKey != null)
						{
							if (marketInfo?.Mic == this.stockCodeKey.Mic)
							{
								// The old subscription is cancelled and a copy of the code taken
								// before the field is blanked. StockCodeKeyChanged returns early
								// for a key equal to stockCodeKey, so comparing against the blank
								// key lets the same code be subscribed again.
								QuaberixContext.QuoteAdapter.L1OrderSubscribe(this.stockCodeKey, this, QUABERIX.Common.Models.SubscribeType.Cancel);
								QuoteCode key = new QuoteCode(this.stockCodeKey.ProdCode, this.stockCodeKey.MarketCode);

								// 重置，下次可重新连接
								this.stockCodeKey = new QuoteCode();

								this.StockCodeKeyChanged(key);
							}
						}
					}),
				System.Windows.Threading.DispatcherPriority.ApplicationIdle,
				new object[] { });
		}

		/// <summary>
		/// 表格大小变更回调
		/// </summary>
		/// <param name="sender">调用对象</param>
		/// <param name="e">事务参数</param>
		private void quoteBoardRowsPresenter_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.UpdateRows();
		}

		/// <summary>
		/// 更新行高信息
		/// </summary>
		protected void UpdateRows()
		{
			if (this.quoteBoardTable == null || this.quoteBoardRowsPresenter == null)
			{
				return;
			}

			// 可显示行数
			int rowCount = (int)(this.quoteBoardRowsPresenter.ActualHeight / SystemCommomStyle.QuoteBoardRowHeight);
			// rowCount is how many whole rows of the standard QuoteBoardRowHeight fit, and the
			// height is then shared evenly so the rows fill the area exactly. For example, with a
			// standard height of 24 and 250 pixels, 10 rows fit and ItemRowHeight becomes 25.
			// Below one row's height the count is 0, and ItemRowHeight is left unchanged, which
			// also avoids a division by zero.
			if (rowCount <= 0)
			{
				return;
			}

			// 设置合适的行高
			this.ItemRowHeight = this.quoteBoardRowsPresenter.ActualHeight / rowCount;
		}

		/// <summary>
		/// 标识变化
		/// </summary>
		/// <param name="key">品种标识</param>
		private async void StockCodeKeyChanged(QuoteCode key)
		{
			QuoteSnapshot snap;
			// A null key, a key missing ProdCode or MarketCode, or a key equal to the stored one
			// changes nothing.
			if (key == null || string.IsNullOrEmpty(key.ProdCode) || string.IsNullOrEmpty(key.MarketCode) || key.Equals(this.stockCodeKey))
			{
				return;
			}

			try
			{
				// Cancelling the previous token stops an earlier call that is still awaiting its
				// snapshot. If the code changes from A to B while A's snapshot loads, A's call
				// sees cancellation after its await and returns, leaving B's rows and subscription
				// untouched.
				this.cancelTokenSource?.Cancel();
				this.cancelTokenSource?.Dispose();
				this.cancelTokenSource = new CancellationTokenSource();
				var cancelToken = this.cancelTokenSource.Token;

				if (this.stockCodeKey != null)
				{
					// The previous code's order subscription is released before switching to the
					// new one.
					QuaberixContext.QuoteAdapter.L1OrderSubscribe(this.stockCodeKey, this, QUABERIX.Common.Models.SubscribeType.Cancel);
				}

				// 进行快照
				snap = QuaberixContext.QuoteAdapter.GetSnapshotByCache(key.ProdCode, key.MarketCode);
				// The cached snapshot is tried first, and GetSnapshot runs on a worker thread only
				// on a miss. A failure there is logged and leaves snap null rather than aborting
				// the switch.
				if (snap == null)
				{
					try
					{
						snap = await Task.Run(() =>
						{
							return QuaberixContext.QuoteAdapter.GetSnapshot(key.ProdCode, key.MarketCode);
						});
					}
					catch (Exception ex)
					{
						QuoteLogger.Logger.LogException(ex, $"QuaberixQuoteBondUnMatchEntrust :: GetSnapshot 异常 ： {ex.Message}", HSLogLevel.Fatal);
					}
				}

				if (cancelToken.IsCancellationRequested)
				{
					return;
				}

				// With no snapshot or market info, precision falls back to 4 decimals, replacing
				// the initial 3; BindOrders reads it when formatting prices.
				this.Precision = snap?.MarketInfo?.PricePrecision ?? 4;

				// The previous code's rows are cleared before subscribing, and the stored key is a
				// new QuoteCode built from the given codes rather than the caller's object.
				this.EntrustSource.Clear();
				this.stockCodeKey = new QuoteCode(key.ProdCode, key.MarketCode);
				QuaberixContext.QuoteAdapter.L1OrderSubscribe(this.stockCodeKey, this, QUABERIX.Common.Models.SubscribeType.Add);
			}
			catch (Exception ex)
			{
				QuoteLogger.Logger.LogException(ex, $"QuaberixQuoteBondUnMatchEntrust :: StockCodeKeyChanged 异常 ： {ex.Message}", HSLogLevel.Fatal);
			}
		}

		/// <summary>
		/// 绑定配对单
		/// </summary>
		/// <param name="snap">配对单快照</param>
		private void BindOrders(OrderSnap snap)
		{
			// Orders are grouped by BondTradeType and only types listed in EntrustTradeTypes are
			// kept. GroupBy keeps groups in the order their first order appears, which sets the
			// row order. The query is deferred, so Count and each ElementAt evaluate it against
			// snap.Orders again.
			var grouped =
				snap.Orders
				.GroupBy(x => x.BondTradeType)
				.Where(a => this.EntrustTradeTypes.Contains(a.Key));
			var total = grouped.Count();

			// View models are reused by index so the grid updates in place. Surplus rows are
			// removed from the end and missing ones are appended in the loop: 3 rows and 2 groups
			// drops the last row, while 1 row and 2 groups appends one.
			while (this.EntrustSource.Count > total)
			{
				this.EntrustSource.RemoveAt(this.EntrustSource.Count - 1);
			}

			for (int i = 0; i < total; i++)
			{
				var order = grouped.ElementAt(i);
				if (i >= this.EntrustSource.Count)
				{
					this.EntrustSource.Add(new BondUnMatchEntrustVM());
				}

				var vm = this.EntrustSource[i];
				vm.TradeType = ((BondTradeType)order.Key).EnumToDesc();
				// Only the last buy and the last sell order of each group are shown; a side with
				// none shows NullDisplayString in the normal brush.
				var buy = order.LastOrDefault(x => x.BusinessDirection == DealDirection.Buy);
				if (buy != null)
				{
					vm.Buyer = buy.InvestorName;
					// The amount is truncated to long and then scaled by 0.1, so a BusinessAmount
					// of 1500 displays as 150.
					vm.BuyAmount = ((long)buy.BusinessAmount * 0.1).ToString();
					vm.BuyPrice = QuoteUtil.ToString(buy.Price, this.Precision);
					vm.BuyPriceBrush = this.ValueUpBrush;
				}
				else
				{
					vm.Buyer = this.NullDisplayString;
					vm.BuyAmount = this.NullDisplayString;
					vm.BuyPrice = this.NullDisplayString;
					vm.BuyPriceBrush = this.NormalValueBrush;
				}

				var sell = order.LastOrDefault(x => x.BusinessDirection == DealDirection.Sell);
				if (sell != null)
				{
					vm.SellPrice = QuoteUtil.ToString(sell.Price, this.Precision);
					vm.SellPriceBrush = this.ValueDownBrush;
					vm.SellAmount = ((long)sell.BusinessAmount * 0.1).ToString();
					vm.Seller = sell.InvestorName;
				}
				else
				{
					vm.SellPrice = this.NullDisplayString;
					vm.SellPriceBrush = this.NormalValueBrush;
					vm.SellAmount = this.NullDisplayString;
					vm.Seller = this.NullDisplayString;
				}

				if (buy == null && sell == null)
				{
					vm.DateTime = this.NullDisplayString;
				}
				else
				{
					// The time shown is the buy order's when one exists, otherwise the sell
					// order's.
					var dt = (buy != null ? buy.BusinessTime : sell?.BusinessTime);
					vm.DateTime = dt.Value.ToString("yyyy-MM-dd HH:mm:ss");
				}
			}
		}

		/// <summary>
		/// 销毁
		/// </summary>
		public void Dispose()
		{
			// Removes the handlers added in the constructor and in OnComponentContentInitialized,
			// then cancels the stored code's order subscription; the rows already in EntrustSource
			// stay as they are.
			if (this.quoteBoardRowsPresenter != null)
			{
				this.quoteBoardRowsPresenter.SizeChanged -= this.quoteBoardRowsPresenter_SizeChanged;
			}

			QuaberixContext.QuoteAdapter.OnL1OrderPublish -= this.QuoteAdapterOnL1OrderPublish;
			QuaberixContext.QuoteAdapter.OnMarketInitialized -= this.QuoteAdapter_OnMarketInitialized;
			QuaberixContext.QuoteAdapter.OnConnected -= this.QuoteAdapter_OnConnected;

			if (this.stockCodeKey != null)
			{
				QuaberixContext.QuoteAdapter.L1OrderSubscribe(this.stockCodeKey, this, QUABERIX.Common.Models.SubscribeType.Cancel);
			}
		}

		/// <summary>
		/// 重新连接行情服务器回调的异步方法
		/// </summary>
		private async void QuoteAdapter_OnConnectedAsync()
		{
			if (this.stockCodeKey != null)
			{
				// Unlike the market-initialised path, the old subscription is released through
				// QuoteUtil.UnSubscribeQuote and awaited before the key is blanked and
				// StockCodeKeyChanged subscribes the same code again.
				await QuoteUtil.UnSubscribeQuote(this, this.stockCodeKey.ProdCode, this.stockCodeKey.MarketCode);

				var key = new QuoteCode(this.stockCodeKey.ProdCode, this.stockCodeKey.MarketCode);

				// 重置，下次可重新连接
				this.stockCodeKey = new QuoteCode();
				this.StockCodeKeyChanged(key);
			}
		}
	}
}
