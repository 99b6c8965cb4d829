/*
 * Shows extra quote fields for one security (W52 high and low prices, shares per hand and an HK or
 * HK(VCM) marker) in a WPF control, through the view model in BaseInfo. Setting StockCodeKey
 * clears the fields, unsubscribes the previous code and subscribes the new one through QuoteUtil.
 * Snapshots from the quote adapter are queued onto the UI thread, filtered to the stored _prodCode
 * and _marketCode, and written into BaseInfo. A market-initialized event for the same market
 * clears the fields again. Activation and deactivation resubscribe or unsubscribe when
 * EnableActiveAndDeactive is true, and Dispose detaches both adapter handlers and unsubscribes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using QUABERIX.Adapter.Quote;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Config;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteIncrementSnapshot : ComponentBase, IDisposable
    {
        #region 依赖属性

        /// <summary>
        /// 空值或者默认显示字符串
        /// </summary>
        [Description("空值或者默认显示字符串")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        /// <summary>
        /// The default "---" is what SetEmptyDisplay writes into each text field whenever there is
        /// no usable data.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty =
            DependencyProperty.Register(@"NullDisplayString", typeof(string), typeof(QuaberixQuoteIncrementSnapshot), new PropertyMetadata("---"));

        /// <summary>
        /// 价格上涨字体颜色
        /// </summary>
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        /// <summary>
        /// Chosen when a W52 price is above the last price, e.g. high 12.50 against last 11.00
        /// gives +1.50 and this brush.
        /// </summary>
        public static readonly DependencyProperty ValueUpBrushProperty =
            DependencyProperty.Register(@"ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteIncrementSnapshot), new UIPropertyMetadata(Brushes.Red));

        /// <summary>
        /// 价格下跌字体颜色
        /// </summary>
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty =
            DependencyProperty.Register(@"ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteIncrementSnapshot), new UIPropertyMetadata(Brushes.Green));

        /// <summary>
        /// 归于中间的字体颜色(默认白色)
        /// </summary>
        public SolidColorBrush NormalValueBrush
        {
            get { return (SolidColorBrush)GetValue(NormalValueBrushProperty); }
            set { SetValue(NormalValueBrushProperty, value); }
        }

        /// <summary>
        /// Used both when a W52 price equals the last price and for the cleared display.
        /// </summary>
        public static readonly DependencyProperty NormalValueBrushProperty =
            DependencyProperty.Register(@"NormalValueBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteIncrementSnapshot), new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// 标题栏的背景色(默认白色)
        /// </summary>
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty TitleBackgroundProperty =
            DependencyProperty.Register(@"TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteIncrementSnapshot), new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// 开启激活、失效 订阅和退订(默认开启)
        /// </summary>
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeactiveProperty); }
            set { SetValue(EnableActiveAndDeactiveProperty, value); }
        }

        /// <summary>
        /// When false, the activate and deactivate overrides return right after the base call, so
        /// the subscription made from StockCodeKey stays until Dispose.
        /// </summary>
        public static readonly DependencyProperty EnableActiveAndDeactiveProperty =
            DependencyProperty.Register("EnableActiveAndDeactive", typeof(bool), typeof(QuaberixQuoteIncrementSnapshot), new UIPropertyMetadata(true));

        static QuaberixQuoteIncrementSnapshot()
        {
            // Makes WPF look up the default style keyed by this type instead of the base type's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteIncrementSnapshot), new FrameworkPropertyMetadata(typeof(QuaberixQuoteIncrementSnapshot)));
        }

        /// <summary>
        /// 订阅Key
        /// </summary>
        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        /// <summary>
        /// The default is null, so the callback first runs when a key is set; it passes NewValue
        /// cast to QuoteCode, which is null for a cleared key.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
            DependencyProperty.Register(@"StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteIncrementSnapshot),
            new PropertyMetadata(null, (d, e) =>
            {
                if (d is QuaberixQuoteIncrementSnapshot instance)
                {
                    instance.OnStockCodeKeyChanged(e.NewValue as QuoteCode);
                }

            }));

        /// <summary>
        /// 基本信息
        /// </summary>
        public IncrementSnapshotVM BaseInfo { get; set; } = new IncrementSnapshotVM();

        #endregion

        /// <summary>
        /// The code pair currently subscribed; it is set only in SubscribeStock and read by the
        /// snapshot filter, the market check and the subscribe and unsubscribe calls.
        /// </summary>
        private string _prodCode;

        private string _marketCode;

        /// <summary>
        /// Number of digits given to PriceToStr, taken from each accepted snapshot.
        /// </summary>
        private int _pricePrecision;

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuaberixQuoteIncrementSnapshot()
        {
            //监听主题
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Registration here is undone in Dispose; in design mode the constructor returns
            // before this, so nothing is attached.
            UcfContext.EventAggregator.Subscribe(this);

            //订阅消息中心
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnPublished += OnQuotePublished;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnMarketInitialized += OnMarketInitialized;
        }

        /// <summary>
        /// Reacts only when a code is stored and the event's Mic equals the part of _marketCode
        /// before the first dot, e.g. "ABC.X" compares as "ABC".
        /// </summary>
        private void OnMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            if (marketInfo == null || string.IsNullOrEmpty(_marketCode) || marketInfo.Mic != _marketCode.Split('.')[0])
                return;

            // BeginInvoke queues the reset on the control's dispatcher at ApplicationIdle
            // priority, so it runs on the UI thread whichever thread raised the event.
            Dispatcher.BeginInvoke(new Action(delegate
            {
                ResetDisplay();
            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);
        }

        /// <summary>
        /// Loaded初始化会调用此方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            // Only forwards to the base class.
            base.OnComponentContentInitialized(e);
        }

        private void OnStockCodeKeyChanged(QuoteCode StockCodeKey)
        {
            // A null key, or one with an empty ProdCode or MarketCode, stops after clearing;
            // SubscribeStock is not reached and the stored codes are left as they were.
            SetEmptyDisplay();
            //无证券代码,直接退出
            if (StockCodeKey == null || string.IsNullOrEmpty(StockCodeKey.ProdCode) || string.IsNullOrEmpty(StockCodeKey.MarketCode))
                return;

            //证券代码不为空,进行证券行情订阅并绑定行情数据
            SubscribeStock(StockCodeKey.ProdCode, StockCodeKey.MarketCode);
        }

        /// <summary>
        /// The old pair is unsubscribed and awaited before the fields are overwritten, so the
        /// unsubscribe still sees the old codes; on the first call both are null. Exceptions are
        /// logged at Info level and not rethrown.
        /// </summary>
        private async void SubscribeStock(string prodCode, string marketCode)
        {
            try
            {
                //退订现有的证券代码
                await QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);

                // Until these assignments run, snapshots for the new code fail the filter in
                // OnQuotePublished and are ignored.
                _prodCode = prodCode;
                _marketCode = marketCode;

                //订阅新的证券代码
                QuoteUtil.SubscribeQuote(this, _prodCode, _marketCode);
            }
            catch (Exception exc)
            {
                QuoteAdapterLogger.Logger.LogException(exc, "订阅现货行情发生异常", HSUCF.Log.HSLogLevel.Info);
            }
        }

        /// <summary>
        /// The null check and the code filter run inside the queued delegate; a snapshot whose
        /// ProdCode or MarketCode differs by exact string comparison is dropped.
        /// </summary>
        private void OnQuotePublished(object msg, QuoteSnapshot cbData)
        {
            Dispatcher.BeginInvoke(new Action(delegate
            {
                if (cbData == null)
                    return;

                if (!cbData.ProdCode.Equals(this._prodCode)
                     || !cbData.MarketCode.Equals(this._marketCode))
                    return;

                // A precision of 0 counts as missing: a market with precision 2 formats with 2,
                // one reporting 0 formats with 3.
                if (cbData.MarketInfo == null || cbData.MarketInfo.PricePrecision == 0)
                {
                    _pricePrecision = 3;
                }
                else
                {
                    _pricePrecision = cbData.MarketInfo.PricePrecision;
                }

                
                UpdateDisplay(cbData);

            }), System.Windows.Threading.DispatcherPriority.ApplicationIdle, null);
        }

        /// <summary>
        /// 无数据时界面显示设置
        /// </summary>
        private void SetEmptyDisplay()
        {
            // Called from a key change, from ResetDisplay and from UpdateDisplay's special
            // LastPrice case.
            BaseInfo.W52HighPrice = NullDisplayString;
            BaseInfo.W52LowPrice = NullDisplayString;
            BaseInfo.SharePerHand = NullDisplayString;
            BaseInfo.HKVcmFlag = NullDisplayString;
            BaseInfo.W52HighPriceBrush = NormalValueBrush;
            BaseInfo.W52LowPriceBrush = NormalValueBrush;
        }

        private void UpdateDisplay(QuoteSnapshot data)
        {
            // A snapshot with exactly this LastPrice is shown as empty instead of formatted.
            if (data.LastPrice == 2147479278m)
            {
                this.SetEmptyDisplay();
                return;
            }

            // Formatted with the precision set from this same snapshot just before UpdateDisplay
            // was called.
            BaseInfo.W52HighPrice = QuoteUtil.PriceToStr(data.W52HighPrice, _pricePrecision);
            BaseInfo.W52LowPrice = QuoteUtil.PriceToStr(data.W52LowPrice, _pricePrecision);
            BaseInfo.SharePerHand = data.SharesPerHand.ToString();
            //设置港股vcm 标志
            long specialMarker = 0;
            // If SpecialMarker does not parse as a long, HKVcmFlag keeps whatever text it held
            // before.
            if (long.TryParse(data.SpecialMarker, out specialMarker))
            {
                // Only this one bit decides the label: a marker of 0x40001 gives "HK(VCM)", a
                // marker of 5 gives "HK".
                if ((specialMarker & 0x40000) != 0)
                {
                    BaseInfo.HKVcmFlag = "HK(VCM)";
                }
                else
                {
                    BaseInfo.HKVcmFlag = "HK";
                }
            }

            // Each colour compares a W52 price with the last price: low 10.00 against last 11.00
            // gives -1.00, so ValueDownBrush.
            BaseInfo.W52HighPriceBrush = GetFontForeground(data.W52HighPrice - data.LastPrice);
            BaseInfo.W52LowPriceBrush = GetFontForeground(data.W52LowPrice - data.LastPrice);
        }
        /// <summary>
        /// 根据比较值得到文本颜色
        /// </summary>
        private SolidColorBrush GetFontForeground(decimal cmpVal)
        {
            // Only the sign counts; a difference of exactly zero falls through to
            // NormalValueBrush.
            if (cmpVal > 0)
                return ValueUpBrush;
            else if (cmpVal < 0)
                return ValueDownBrush;

            return NormalValueBrush;
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            //设置为不监听主题
            UcfContext.EventAggregator.Unsubscribe(this);

            //退订消息
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnPublished -= OnQuotePublished;
            (QuaberixContext.QuoteAdapter as IQuoteBase).OnMarketInitialized -= OnMarketInitialized;

            //退订
            try
            {
                // Runs after both adapter handlers are detached, so no further snapshots reach
                // this control.
                QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
            }
            catch (Exception exc)
            {
                QuoteAdapterLogger.Logger.LogException(exc, "订阅现货行情发生异常", HSUCF.Log.HSLogLevel.Info);
            }
        }

        /// <summary>
        /// Resubscribes the stored pair as it is; before any StockCodeKey has been set, both codes
        /// are null.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);

            if (!this.EnableActiveAndDeactive)
                return;

            //开启绑定时如果没有订阅那么重新订阅
            try
            {
                QuoteUtil.SubscribeQuote(this, _prodCode, _marketCode);
            }
            catch (Exception exc)
            {
                QuoteAdapterLogger.Logger.LogException(exc, "开启订阅现货行情发生异常", HSUCF.Log.HSLogLevel.Info);
            }
        }

        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);

            if (!this.EnableActiveAndDeactive)
                return;

            //当组件不绑定时退订订阅的代码
            try
            {
                // The stored codes are kept, so the next activation resubscribes the same pair.
                QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
            }
            catch (Exception exc)
            {
                QuoteAdapterLogger.Logger.LogException(exc, "退订订阅现货行情发生异常", HSUCF.Log.HSLogLevel.Info);
            }

        }

        /// <summary>
        /// The wrapper that OnMarketInitialized queues; it only clears the fields.
        /// </summary>
        private void ResetDisplay()
        {
            SetEmptyDisplay();
        }
    }

    /// <summary>
    /// Holds the strings and brushes that the control writes for display; the control's own code
    /// only assigns these properties and never reads them back, and each one is stored through
    /// ViewModelBase by its property expression.
    /// </summary>
    public class IncrementSnapshotVM : ViewModelBase
    {
        public string W52HighPrice
        {
            get { return GetValue(() => W52HighPrice); }
            set { SetValue(() => W52HighPrice, value); }
        }
        public string W52LowPrice
        {
            get { return GetValue(() => W52LowPrice); }
            set { SetValue(() => W52LowPrice, value); }
        }
        public string SharePerHand
        {
            get { return GetValue(() => SharePerHand); }
            set { SetValue(() => SharePerHand, value); }
        }
        public string HKVcmFlag
        {
            get { return GetValue(() => HKVcmFlag); }
            set { SetValue(() => HKVcmFlag, value); }
        }
        public System.Windows.Media.SolidColorBrush W52HighPriceBrush
        {
            get { return GetValue(() => W52HighPriceBrush); }
            set { SetValue(() => W52HighPriceBrush, value); }
        }
        public System.Windows.Media.SolidColorBrush W52LowPriceBrush
        {
            get { return GetValue(() => W52LowPriceBrush); }
            set { SetValue(() => W52LowPriceBrush, value); }
        }
    }
}
