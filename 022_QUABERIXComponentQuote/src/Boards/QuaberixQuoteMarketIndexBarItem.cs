using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 指数滚动条的一组指数：一行显示各指数的名称、最新价、涨跌与涨跌幅，在滚动区（Canvas）中上下滑入滑出
    /// </summary>
    public class QuaberixQuoteMarketIndexBarItem : Control, IDisposable
    {
        private readonly List<QuoteCode> _subscribed = new List<QuoteCode>();

        public static readonly RoutedEvent QuaberixQuoteMarketIndexDoubleClickedEvent =
            EventManager.RegisterRoutedEvent("QuaberixQuoteMarketIndexDoubleClicked", RoutingStrategy.Bubble,
                typeof(QuaberixQuoteMarketIndexDoubleClickEventHandler), typeof(QuaberixQuoteMarketIndexBarItem));

        static QuaberixQuoteMarketIndexBarItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMarketIndexBarItem), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMarketIndexBarItem)));
        }

        public QuaberixQuoteMarketIndexBarItem()
        {
            MarketList = new ObservableCollection<QuaberixQuoteMarketIndexBarItemVM>();
            Loaded += (s, e) => QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            Unloaded += (s, e) => QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
        }

        /// <summary>
        /// 指数代码双击
        /// </summary>
        [Description("代码双击事件")]
        public event QuaberixQuoteMarketIndexDoubleClickEventHandler QuaberixQuoteMarketIndexDoubleClicked
        {
            add { AddHandler(QuaberixQuoteMarketIndexDoubleClickedEvent, value); }
            remove { RemoveHandler(QuaberixQuoteMarketIndexDoubleClickedEvent, value); }
        }

        /// <summary>
        /// 所在窗口类型（主窗口或小窗口）
        /// </summary>
        public IndexBarType StatusBarType { get; set; }

        /// <summary>
        /// 本组显示的指数
        /// </summary>
        public ObservableCollection<QuaberixQuoteMarketIndexBarItemVM> MarketList { get; }

        /// <summary>
        /// 设置本组指数并订阅其行情
        /// </summary>
        public void SetMarketList(List<MarketInfoKey> markets)
        {
            UnSubscribe();
            MarketList.Clear();
            foreach (var market in markets ?? new List<MarketInfoKey>())
            {
                var vm = new QuaberixQuoteMarketIndexBarItemVM
                {
                    ProdCode = market.BlockCode,
                    MarketCode = market.HqTypeCode,
                    Name = string.IsNullOrEmpty(market.SimpleBolckName) ? market.BlockName : market.SimpleBolckName
                };
                MarketList.Add(vm);
            }
            _subscribed.AddRange(MarketList.Select(m => new QuoteCode(m.ProdCode, m.MarketCode)));
            if (_subscribed.Count > 0)
            {
                QuoteUtil.SubscribeQuote(this, _subscribed.ToList());
            }
            Reload();
        }

        /// <summary>
        /// 按缓存快照刷新全部指数
        /// </summary>
        public void Reload()
        {
            foreach (var vm in MarketList)
            {
                vm.Update(QuaberixContext.QuoteAdapter?.GetSnapshotByCache(vm.ProdCode, vm.MarketCode));
            }
        }

        /// <summary>
        /// 放到滚动区中：在视区内（顶部为 0）或视区下方 offset 处
        /// </summary>
        public void InitLocation(bool isInView, double offset)
        {
            Canvas.SetLeft(this, 0);
            Canvas.SetTop(this, isInView ? 0 : offset);
        }

        /// <summary>
        /// 滑入（自下方滑到顶部）或滑出（自顶部向上滑走），移动距离为滚动区高度
        /// </summary>
        public void StartAnimation(bool isIn, double height)
        {
            var animation = new DoubleAnimation
            {
                From = isIn ? height : 0,
                To = isIn ? 0 : -height,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            BeginAnimation(Canvas.TopProperty, animation);
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var vm = (e.OriginalSource as FrameworkElement)?.DataContext as QuaberixQuoteMarketIndexBarItemVM;
            if (vm == null) return;
            var snapshot = QuaberixContext.QuoteAdapter?.GetSnapshotByCache(vm.ProdCode, vm.MarketCode)
                ?? new QuoteSnapshot { ProdCode = vm.ProdCode, MarketCode = vm.MarketCode, Name = vm.Name };
            RaiseEvent(new QuaberixQuoteMarketIndexDoubleClickArgs(snapshot, QuaberixQuoteMarketIndexDoubleClickedEvent));
        }

        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot == null) return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var vm in MarketList.Where(m => m.ProdCode == snapshot.ProdCode && m.MarketCode == snapshot.MarketCode))
                {
                    vm.Update(snapshot);
                }
            }));
        }

        private void UnSubscribe()
        {
            if (_subscribed.Count > 0)
            {
                QuoteUtil.UnSubscribeQuote(this, _subscribed.ToList());
                _subscribed.Clear();
            }
        }

        public void Dispose()
        {
            UnSubscribe();
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
        }
    }

    /// <summary>
    /// 指数滚动条中的一个指数
    /// </summary>
    public class QuaberixQuoteMarketIndexBarItemVM : ViewModelBase
    {
        public string ProdCode { get; set; }

        public string MarketCode { get; set; }

        public string Name { get => GetValue(() => Name); set => SetValue(() => Name, value); }

        public string LastPrice { get => GetValue(() => LastPrice); set => SetValue(() => LastPrice, value); }

        public string Change { get => GetValue(() => Change); set => SetValue(() => Change, value); }

        public string ChangePct { get => GetValue(() => ChangePct); set => SetValue(() => ChangePct, value); }

        /// <summary>
        /// 涨跌（1 涨，-1 跌，0 平）
        /// </summary>
        public int RiseState { get => GetValue(() => RiseState); set => SetValue(() => RiseState, value); }

        /// <summary>
        /// 每个数值格的宽度（0 为按内容）
        /// </summary>
        public double ItemWidth { get => GetValue(() => ItemWidth); set => SetValue(() => ItemWidth, value); }

        public void Update(QuoteSnapshot snapshot)
        {
            if (snapshot == null || snapshot.LastPrice == 0m)
            {
                LastPrice = Change = ChangePct = QuoteBoardDetailVM.NullDisplayString;
                RiseState = 0;
                return;
            }
            int precision = snapshot.MarketInfo?.PricePrecision ?? 2;
            LastPrice = QuoteUtil.PriceToStr(snapshot.LastPrice, precision);
            Change = QuoteUtil.PriceToStrWithPrefix(snapshot.Change, precision);
            ChangePct = QuoteUtil.PriceToStrWithPrefix(snapshot.ChangePct, 2) + "%";
            RiseState = snapshot.Change > 0 ? 1 : snapshot.Change < 0 ? -1 : 0;
        }
    }
}
