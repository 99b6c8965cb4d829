/*
 * Shows an eight-item quote panel for the one bond selected by StockCodeKey, together with the
 * bond's code, name and watchlist state. Once content is initialized, setting the key releases the
 * previous quote subscription, loads a snapshot from the cache or the adapter, stores the new
 * product code and market id, checks the watchlist and subscribes; a version counter discards
 * switches that were overtaken while awaiting. Published snapshots for the stored pair and
 * reconnect events are queued on the dispatcher into UpdateContent, market initialization resets
 * the items through InitEmptyContent, and theme messages repaint from a snapshot. Watchlist state
 * lives in NotIndividualStock, which IndividualCommand reads and the manager's events refresh.
 * Dispose removes the constructor's subscriptions and releases the current quote subscription.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;
using QUABERIX.Adapter.Quote;
using System.ComponentModel;
using System.Windows.Input;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Component.Quote.Controls;
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价基础信息 
    /// </summary>
    public class QuaberixQuoteBondBaseInfo : ComponentBase, IDisposable, IHandle<ThemeChangedMessage>
    {
        #region 变量
        /// <summary>
        /// Product code and market id of the bond currently subscribed. Both are null while no bond
        /// is loaded and during a switch, and OnQuotePublished, OnConnected, MsgHandle and Dispose
        /// test them before acting.
        /// </summary>
        private string _ProdCode;
        private string _MarketId;
        /// <summary>
        /// Incremented at the start of every UpdateStockCode call and in Dispose, and a call that
        /// finds it changed after an await abandons its work. Example: call A sets it to 1 and
        /// awaits the unsubscribe, then call B sets it to 2, so A returns on resuming and only B
        /// subscribes.
        /// </summary>
        private int _updateVersion;

        /// <summary>
        /// A change goes through OnStockCodeKeyChanged to UpdateStockCode. A change made before the
        /// component content is initialized is ignored there, and OnComponentContentInitialized
        /// picks it up instead.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
         "StockCodeKey",
         typeof(QuoteCode),
         typeof(QuaberixQuoteBondBaseInfo),
         new PropertyMetadata(null,
             new PropertyChangedCallback(OnStockCodeKeyChanged)
         )
     );
        /// <summary>
        /// 查询的股票代码
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get
            {
                return (QuoteCode)GetValue(StockCodeKeyProperty);
            }
            set
            {
                SetValue(StockCodeKeyProperty, value);
            }

        }

        static void OnStockCodeKeyChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e)
        {
            // A null new value is passed on as null, which UpdateStockCode treats as an empty key
            // and answers by clearing the panel.
            var view = d as QuaberixQuoteBondBaseInfo;
            if (view != null)
            {
                view.UpdateStockCode(e.NewValue as QuoteCode);
            }
        }


        /// <summary>
        /// Text shown for every missing value, "--" by default. It is read when items are built or
        /// reset, so a later change only appears after the next InitEmptyContent or UpdateContent.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty = DependencyProperty.Register(
        "NullDisplayString",
        typeof(string),
        typeof(QuaberixQuoteBondBaseInfo),
        new PropertyMetadata("--")
    );
        /// <summary>
        /// 为空时的显示
        /// </summary>
        public string NullDisplayString
        {
            get
            {
                return (string)GetValue(NullDisplayStringProperty);
            }
            set
            {
                SetValue(NullDisplayStringProperty, value);
            }
        }

        #region 五档行情数据颜色设置
        /// <summary>
        /// GetColor picks this brush when a value equals its base, ValueUpBrush when it is above
        /// and ValueDownBrush when it is below. Each default brush object is held in the metadata
        /// and shared by every instance that leaves the property unset.
        /// </summary>
        public static readonly DependencyProperty ValueNormalBrushProperty = DependencyProperty.Register(
      "ValueNormalBrush",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));
        /// <summary>
        /// 值正常颜色
        /// </summary>
        public SolidColorBrush ValueNormalBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(ValueNormalBrushProperty);
            }
            set
            {
                SetValue(ValueNormalBrushProperty, value);
            }
        }

        public static readonly DependencyProperty ValueUpBrushProperty = DependencyProperty.Register(
       "ValueUpBrush",
       typeof(SolidColorBrush),
       typeof(QuaberixQuoteBondBaseInfo),
       new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));
        /// <summary>
        /// 值上涨颜色
        /// </summary>
        public SolidColorBrush ValueUpBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(ValueUpBrushProperty);
            }
            set
            {
                SetValue(ValueUpBrushProperty, value);
            }
        }

        public static readonly DependencyProperty ValueDownBrushProperty = DependencyProperty.Register(
      "ValueDownBrush",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// 值下跌颜色
        /// </summary>
        public SolidColorBrush ValueDownBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(ValueDownBrushProperty);
            }
            set
            {
                SetValue(ValueDownBrushProperty, value);
            }
        }

        /// <summary>
        /// Applied to the turnover item whatever the sign or size of the value.
        /// </summary>
        public static readonly DependencyProperty BalanceBrushProperty = DependencyProperty.Register(
      "BalanceBrush",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
        /// <summary>
        /// 值成交金额的颜色
        /// </summary>
        public SolidColorBrush BalanceBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(BalanceBrushProperty);
            }
            set
            {
                SetValue(BalanceBrushProperty, value);
            }
        }

        #endregion
        public static readonly DependencyProperty NormalStockCodeForegroundProperty = DependencyProperty.Register(
      "NormalStockCodeForeground",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(Brushes.White));
        /// <summary>
        /// 非自选的股票代码的颜色
        /// </summary>
        public SolidColorBrush NormalStockCodeForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(NormalStockCodeForegroundProperty);
            }
            set
            {
                SetValue(NormalStockCodeForegroundProperty, value);
            }
        }

        public static readonly DependencyProperty IndividualStockCodeForegroundProperty = DependencyProperty.Register(
      "IndividualStockCodeForeground",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(Brushes.White));
        /// <summary>
        /// 自选的股票代码的颜色
        /// </summary>
        public SolidColorBrush IndividualStockCodeForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(IndividualStockCodeForegroundProperty);
            }
            set
            {
                SetValue(IndividualStockCodeForegroundProperty, value);
            }
        }

        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
      "TitleForeground",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(Brushes.White));
        /// <summary>
        /// 五档标题的颜色
        /// </summary>
        public SolidColorBrush TitleForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(TitleForegroundProperty);
            }
            set
            {
                SetValue(TitleForegroundProperty, value);
            }
        }

        /// <summary>
        /// Neutral brush given to items that show NullDisplayString, to every item on reset, and to
        /// every item at the start of a theme change.
        /// </summary>
        public static readonly DependencyProperty ContentForegroundProperty = DependencyProperty.Register(
      "ContentForeground",
      typeof(SolidColorBrush),
      typeof(QuaberixQuoteBondBaseInfo),
      new PropertyMetadata(Brushes.White));
        /// <summary>
        /// 五档内容的颜色
        /// </summary>
        public SolidColorBrush ContentForeground
        {
            get
            {
                return (SolidColorBrush)GetValue(ContentForegroundProperty);
            }
            set
            {
                SetValue(ContentForegroundProperty, value);
            }
        }


        /// <summary>
        /// True while the current bond is not in the manager's individual stock list, and defaults
        /// to true. OnAddIndividualCommand reads it to choose between adding and removing.
        /// </summary>
        public static readonly DependencyProperty NotIndividualStockProperty = DependencyProperty.Register(
        "NotIndividualStock",
        typeof(bool),
        typeof(QuaberixQuoteBondBaseInfo),
        new PropertyMetadata(true)
    );
        /// <summary>
        ///非自选股 
        /// </summary>
        public bool NotIndividualStock
        {
            get
            {
                return (bool)GetValue(NotIndividualStockProperty);
            }
            set
            {
                SetValue(NotIndividualStockProperty, value);
            }
        }

        #endregion

        #region 属性
        /// <summary>
        ///五档行情数据
        /// </summary>
        public List<BaseInfoItem> Items { get; set; }

        /// <summary>
        /// 添加自选行情的命令
        /// </summary>
        public ICommand IndividualCommand { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string ProdCode
        {
            get { return this.GetValue(() => ProdCode); }
            set { this.SetValue(() => ProdCode, value); }
        }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string ProdName
        {
            get { return this.GetValue(() => ProdName); }
            set { this.SetValue(() => ProdName, value); }
        }
        #endregion

        #region 构造


 

        /// <summary>
        /// Points the default style key at this type so that WPF applies the theme style keyed by
        /// QuaberixQuoteBondBaseInfo.
        /// </summary>
        static QuaberixQuoteBondBaseInfo()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBondBaseInfo), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBondBaseInfo)));
        }

        /// <summary>
        /// Subscribes to theme messages, watchlist changes and quote adapter events. The event
        /// sources hold delegates to this instance until Dispose removes them.
        /// </summary>
        public QuaberixQuoteBondBaseInfo()
        {
            UcfContext.EventAggregator.Subscribe(this);
            // The order of this list is a contract, because UpdateContent writes by fixed index: 0
            // latest price, 1 change, 2 open, 3 high, 4 change percent, 5 turnover, 6 previous
            // close, 7 low. Inserting or reordering entries here shifts every value. Initial
            // values use NullDisplayString and ContentForeground as they stand when the
            // constructor runs.
            Items = new List<BaseInfoItem>()
            {
                new BaseInfoItem(){Title="最新价",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="涨跌",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="开盘价",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="最高价",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="涨跌幅",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="成交金额",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="前收盘",Value=NullDisplayString,ValueBrush=this.ContentForeground},
                new BaseInfoItem(){Title="最低价",Value=NullDisplayString,ValueBrush=this.ContentForeground}
            };
            // The command toggles the current bond's watchlist membership through
            // OnAddIndividualCommand.
            IndividualCommand = new RelayCommand<object>(OnAddIndividualCommand);
            UserContext.IndividualManager.OnAddIndividualStock += OnIndividualChanged;
            UserContext.IndividualManager.OnRemoveIndividualStock += OnIndividualChanged;
            QuaberixContext.QuoteAdapter.OnPublished += OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized += OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected += OnConnected;
        }
        /// <summary>
        /// Runs when the template content is initialized. It resets the items to placeholders and
        /// replays any key set earlier, because UpdateStockCode does nothing until
        /// IsComponentContentInitialized is true.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            InitEmptyContent();
            if (StockCodeKey != null)
            {
                UpdateStockCode(StockCodeKey);
            }
            else
            {
                // Without a key only the header text is reset, and no quote subscription is made.
                ProdCode = NullDisplayString;
                ProdName = NullDisplayString;
            }
        }
        #endregion

        #region IUV事件 
        /// <summary>
        /// 自选股变化
        /// </summary>
        /// <param name="individualName"></param>
        /// <param name="obj"></param>
        void OnIndividualChanged(string individualName, List<QuoteCode> obj)
        {
            // Events for other named lists are ignored, so only the list named by
            // IndividualStockName changes the icon state.
            if (individualName != UserContext.IndividualManager.IndividualStockName)
            {
                return;
            }
            // Queued on the dispatcher so that NotIndividualStock, a dependency property, is set
            // on the thread that owns the control, whichever thread raised the event.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                UpdateIndividualStockIcon();
            }));
        }
     
        void OnQuotePublished(object sender, QuoteSnapshot snapshot)
        { 
            // The match uses the stored pair as it stands when the event is raised. The queued
            // UpdateContent then runs later on the dispatcher.
            if (snapshot.ProdCode == _ProdCode && snapshot.Mic == _MarketId)
            { 
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    UpdateContent(snapshot);
                }));
               
            }
        }
        private void OnConnected(object sender, ServerInfo info, SessionStatus sessionStatus)
        { 
            // On each connection event a fresh snapshot for the current pair is fetched inside the
            // queued action. A failed fetch is only logged, so the panel keeps its last values.
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                if (!string.IsNullOrEmpty(_ProdCode) && !string.IsNullOrEmpty(_MarketId))
                {
                    try
                    {
                        var snapshot = QuaberixContext.QuoteAdapter.GetSnapshot(_ProdCode, _MarketId);
                        if (snapshot != null)
                        {
                            UpdateContent(snapshot);
                        }
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex);
                    }
                }
            }));
        }
        private void OnMarketInitialized(object sender, ServerInfo svrInfo, MarketInfo marketInfo)
        {
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                // With a null marketInfo the null-conditional yields null, which equals _MarketId
                // only when no bond is loaded. A match resets the items to placeholders until new
                // snapshots arrive.
                if (marketInfo?.Mic == _MarketId)
                {
                    this.InitEmptyContent();
                } 

            }));
        }
        /// <summary>
        /// Returns the rise brush when value &gt; baseValue, the fall brush when value &lt; baseValue, and the
        /// normal brush when they are equal. For example, with a price of 100.2 against a previous
        /// close of 100.0, the rise brush is returned.
        /// </summary>
        private SolidColorBrush GetColor(decimal value, decimal baseValue)
        {
            if (value > baseValue)
            {
                return ValueUpBrush;
            }
            else if (value < baseValue)
            {
                return ValueDownBrush;
            }
            return ValueNormalBrush;
        } 
        #endregion

        #region 私有接口 
         /// <summary>
         /// Runs as async void, so callers do not wait for it, and exceptions are caught and logged
         /// here instead of propagating. The steps are: release the old subscription, stop if
         /// superseded, clear the panel for an empty key, otherwise fetch the snapshot, stop if
         /// superseded, and finally store the pair, set the header, check the watchlist and
         /// subscribe.
         /// </summary>
         async void UpdateStockCode(QuoteCode value)
        {
            // Before content initialization nothing is done, because OnComponentContentInitialized
            // calls back with the key at that point.
            if (!IsComponentContentInitialized)
            {
                return;
            }
            try
            {
                int version = ++_updateVersion;
                // Unsubscribe the previous bond and clear _ProdCode and _MarketId before waiting,
                // so a later call does not release the same pair again.
                var oldProdCode = _ProdCode;
                var oldMarketId = _MarketId;
                _ProdCode = null;
                _MarketId = null;
                if (!string.IsNullOrEmpty(oldProdCode) && !string.IsNullOrEmpty(oldMarketId))
                {
                    await QuoteUtil.UnSubscribeQuote(this, oldProdCode, oldMarketId);
                }
                // A newer call has taken over while waiting.
                if (version != _updateVersion)
                {
                    return;
                }
                // The check tests MarketCode, but the stored market id is taken from Mic. An empty
                // key clears the panel; the fields were already cleared above.
                if (value == null || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
                {
                    ProdCode = NullDisplayString;
                    ProdName = NullDisplayString;
                    this.InitEmptyContent();
                    return;
                }

                var prodCode = value.ProdCode;
                var marketId = value.Mic;
                // The cache is tried first. Only on a miss does GetSnapshot run on a pool thread,
                // which keeps the UI thread free while the fetch is awaited.
                var detail = QuaberixContext.QuoteAdapter.GetSnapshotByCache(prodCode, marketId);
                if (detail == null)
                {
                    detail = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(prodCode, marketId));

                }
                // Checked again because the fetch is awaited. Without this check an older key
                // could overwrite the fields and subscription of a newer one.
                if (version != _updateVersion)
                {
                    return;
                }
                // The pair is stored only at this point, just before subscribing, so
                // OnQuotePublished starts matching the new bond together with the subscription.
                _ProdCode = prodCode;
                _MarketId = marketId;
                // The fetched snapshot supplies only the name here. The items themselves are
                // filled by later published snapshots or reconnects, not from this snapshot.
                ProdName = detail?.Name ?? NullDisplayString;
                ProdCode = this._ProdCode;
             
                NotIndividualStock = !UserContext.IndividualManager.ExistIndividualStock(_ProdCode, _MarketId);
                QuoteUtil.SubscribeQuote(this, _ProdCode, _MarketId);
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex);
            }
        }
        /// <summary>
        /// 初始化空内容
        /// </summary>
        private void InitEmptyContent()
        {
            // Called on content initialization, for an empty key, on market initialization and for
            // pre-trade or end-of-trade snapshots.
            Items.ForEach(a =>
            {
                a.Value = NullDisplayString;
                a.ValueBrush = this.ContentForeground;
            });
        }
        /// <summary>
        /// Sets ProdName and item values and brushes, so it has to run on the thread that owns the
        /// control.
        /// </summary>
        void UpdateContent(QuoteSnapshot snapshot)
        {
            // Prices use the market's precision, or 3 decimals when the snapshot carries no market
            // info. The change percent always uses 2.
            int i = snapshot.MarketInfo?.PricePrecision ?? 3;
            // Before and after trading the items are blanked and only the previous close is shown,
            // so these phases leave no intraday values on screen. ProdName is not updated in this
            // branch.
            if (snapshot.TradeStatus == TradeStatus.PreTrade || snapshot.TradeStatus == TradeStatus.EndTrade)
            {
                InitEmptyContent();
                if (snapshot.PreClose != 0)
                {
                    Items[6].Value = QuoteUtil.ToString(snapshot.PreClose, i);
                    // Comparing a value with itself always selects ValueNormalBrush, so the
                    // previous close is drawn in the normal colour.
                    Items[6].ValueBrush = GetColor(snapshot.PreClose, snapshot.PreClose);
                }

                return;
            }

            ProdName = string.IsNullOrEmpty(snapshot.Name) ? NullDisplayString : snapshot.Name;

            var item = Items[0];
            // A zero price is treated as missing and shown as the placeholder in the neutral
            // brush. The same rule applies to open, high, previous close and low.
            if (snapshot.LastPrice == 0)
            {
                item.Value = NullDisplayString;
                item.ValueBrush = this.ContentForeground;
            }
            else
            {
                item.Value = QuoteUtil.ToString(snapshot.LastPrice, i);
                // Colour is judged against the previous close. For a last price of 99.80 and a
                // previous close of 100.00, GetColor returns ValueDownBrush.
                item.ValueBrush = GetColor(snapshot.LastPrice, snapshot.PreClose);
            }

            item = Items[1];
            // Change is always shown, even when zero, and its colour follows its sign: a change of
            // -0.20 gives the down brush and 0 gives the normal brush.
            item.Value = QuoteUtil.ToString(snapshot.Change, i);
            item.ValueBrush = GetColor(snapshot.Change, 0);


            item = Items[2];
            if (snapshot.OpenPrice == 0)
            {
                item.Value = NullDisplayString;
                item.ValueBrush = this.ContentForeground;
            }
            else
            {
                item.Value = QuoteUtil.ToString(snapshot.OpenPrice, i);
                item.ValueBrush = GetColor(snapshot.OpenPrice, snapshot.PreClose);
            }

            item = Items[3];
            if (snapshot.HighPrice == 0)
            {
                item.Value = NullDisplayString;
                item.ValueBrush = this.ContentForeground;
            }
            else
            {
                item.Value = QuoteUtil.ToString(snapshot.HighPrice, i);
                item.ValueBrush = GetColor(snapshot.HighPrice, snapshot.PreClose);
            }


            item = Items[4];
            // The percentage item takes its colour from Change, not ChangePct, so both change
            // items share one colour decision.
            item.Value = QuoteUtil.ToString(snapshot.ChangePct, 2) + "%";
            item.ValueBrush = GetColor(snapshot.Change, 0);


            item = Items[5];
            // Turnover is formatted by QuoteUtil.ConvertToChineseUnitNumber and is always drawn in
            // BalanceBrush.
            item.Value = QuoteUtil.ConvertToChineseUnitNumber(snapshot.TotalBalance);
            item.ValueBrush = this.BalanceBrush;


            item = Items[6];
            if (snapshot.PreClose == 0)
            {
                item.Value = NullDisplayString;
                item.ValueBrush = this.ContentForeground;
            }
            else
            {
                item.Value = QuoteUtil.ToString(snapshot.PreClose, i);
                item.ValueBrush = GetColor(snapshot.PreClose, snapshot.PreClose);
            }

            item = Items[7];
            if (snapshot.LowPrice == 0)
            {
                item.Value = NullDisplayString;
                item.ValueBrush = this.ContentForeground;
            }
            else
            {
                item.Value = QuoteUtil.ToString(snapshot.LowPrice, i);
                item.ValueBrush = GetColor(snapshot.LowPrice, snapshot.PreClose);
            }

        }
        #endregion

        #region IHandle实现
        /// <summary>
        /// Mirrors every subscription made in the constructor and releases the current quote
        /// subscription.
        /// </summary>
        public void Dispose()
        {
            // Bumping the version first means any UpdateStockCode still awaiting returns at its
            // next check instead of subscribing after disposal.
            _updateVersion++;
            if (!string.IsNullOrEmpty(_ProdCode) && !string.IsNullOrEmpty(_MarketId))
            {
                QuoteUtil.UnSubscribeQuote(this, _ProdCode, _MarketId);
                _ProdCode = null;
                _MarketId = null;
            }
            UcfContext.EventAggregator.Unsubscribe(this);
            UserContext.IndividualManager.OnAddIndividualStock -= OnIndividualChanged;
            UserContext.IndividualManager.OnRemoveIndividualStock -= OnIndividualChanged;
            QuaberixContext.QuoteAdapter.OnPublished -= OnQuotePublished;
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= OnMarketInitialized;
            QuaberixContext.QuoteAdapter.OnConnected -= OnConnected;
        }
        /// <summary>
        /// On a theme change every item brush is reset to the neutral brush and then recoloured
        /// from a cached or freshly fetched snapshot, so up and down colours follow the current
        /// brush properties. With no bond loaded, or when the fetch fails and is logged, the items
        /// keep the neutral brush.
        /// </summary>
        public async void MsgHandle(ThemeChangedMessage value, string srcHandleID = null)
        {
            Items.ForEach(a =>
            {
                a.ValueBrush = this.ContentForeground;
            });
            if (!string.IsNullOrEmpty(_ProdCode) && !string.IsNullOrEmpty(_MarketId))
            {
                var snapshot = QuaberixContext.QuoteAdapter.GetSnapshotByCache(_ProdCode, _MarketId);
                if (snapshot == null)
                {
                    try
                    {
                        snapshot = await Task.Run(() => QuaberixContext.QuoteAdapter.GetSnapshot(_ProdCode, _MarketId));
                    }
                    catch (Exception ex)
                    {
                        QuoteLogger.Logger.LogException(ex, "UpdateStockCode");
                    }
                }
                if (snapshot != null)
                {
                    UpdateContent(snapshot);
                }
                snapshot = null;
            }
        }
        #endregion

        #region 命令
        /// <summary>
        /// 添加自选事件
        /// </summary>
        /// <param name="obj"></param>
        void OnAddIndividualCommand(object obj)
        {
            // Without a key there is no bond to add or remove. NotIndividualStock is not changed
            // here; UpdateIndividualStockIcon refreshes it when an add or remove event from the
            // manager reaches OnIndividualChanged.
            if (StockCodeKey == null)
            {
                return;
            }
            if (NotIndividualStock)
            {
                UserContext.IndividualManager.AddIndividualStock(_ProdCode, _MarketId);
            }
            else
            {
                UserContext.IndividualManager.RemoveIndividualStock(_ProdCode, _MarketId);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 更新自选股的状态
        /// </summary>
        void UpdateIndividualStockIcon()
        {
            // Re-reads membership for the stored pair. With no key set, the flag keeps its current
            // value.
            if (StockCodeKey == null)
            {
                return;
            }
            NotIndividualStock = !UserContext.IndividualManager.ExistIndividualStock(_ProdCode, _MarketId);
        }
        #endregion
    }
}
