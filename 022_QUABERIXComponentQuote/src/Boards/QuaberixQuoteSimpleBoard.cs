using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QUABERIX.Common.Models;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 简易报价板：一组产品的磁贴（代码、名称、最新价、涨跌幅），自选组可拖动换序
    /// </summary>
    public class QuaberixQuoteSimpleBoard : ListBox, IDisposable
    {
        private readonly ObservableCollection<QuaberixQuoteSimpleBoardVM> _items = new ObservableCollection<QuaberixQuoteSimpleBoardVM>();

        public static readonly DependencyProperty StockKeyListProperty =
            DependencyProperty.Register(nameof(StockKeyList), typeof(List<QuoteCode>), typeof(QuaberixQuoteSimpleBoard),
                new PropertyMetadata(null, (d, e) => ((QuaberixQuoteSimpleBoard)d).ResetItems((List<QuoteCode>)e.NewValue)));

        public static readonly DependencyProperty IsIndividualProperty =
            DependencyProperty.Register(nameof(IsIndividual), typeof(bool), typeof(QuaberixQuoteSimpleBoard), new PropertyMetadata(true));

        /// <summary>
        /// 每行磁贴数（等宽排列）
        /// </summary>
        public static readonly DependencyProperty ItemsPerRowProperty =
            DependencyProperty.Register(nameof(ItemsPerRow), typeof(int), typeof(QuaberixQuoteSimpleBoard), new PropertyMetadata(2));

        static QuaberixQuoteSimpleBoard()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSimpleBoard), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSimpleBoard)));
        }

        public QuaberixQuoteSimpleBoard()
        {
            ItemsSource = _items;
            SizeChanged += (s, e) => DragDropItemWidthBalance();
            Loaded += (s, e) => QuaberixContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
            Unloaded += (s, e) => QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
        }

        /// <summary>
        /// 显示的产品
        /// </summary>
        public List<QuoteCode> StockKeyList
        {
            get { return (List<QuoteCode>)GetValue(StockKeyListProperty); }
            set { SetValue(StockKeyListProperty, value); }
        }

        /// <summary>
        /// 是否自选组（只有自选组可拖动换序）
        /// </summary>
        public bool IsIndividual
        {
            get { return (bool)GetValue(IsIndividualProperty); }
            set { SetValue(IsIndividualProperty, value); }
        }

        public int ItemsPerRow
        {
            get { return (int)GetValue(ItemsPerRowProperty); }
            set { SetValue(ItemsPerRowProperty, value); }
        }

        private void ResetItems(List<QuoteCode> codes)
        {
            _items.Clear();
            foreach (var code in codes ?? new List<QuoteCode>())
            {
                _items.Add(CreateItem(code));
            }
            DragDropItemWidthBalance();
        }

        private QuaberixQuoteSimpleBoardVM CreateItem(QuoteCode code)
        {
            var vm = new QuaberixQuoteSimpleBoardVM { StockCode = code.ProdCode, MarketCode = code.MarketCode, StockName = code.Name };
            var snapshot = QuaberixContext.QuoteAdapter?.GetSnapshotByCache(code.ProdCode, code.MarketCode);
            vm.Update(snapshot);
            return vm;
        }

        /// <summary>
        /// 加入一只产品（已有时不加）
        /// </summary>
        public void StockAdd(QuoteCode quoteCode)
        {
            if (quoteCode == null || _items.Any(i => i.StockCode == quoteCode.ProdCode && i.MarketCode == quoteCode.MarketCode)) return;
            _items.Add(CreateItem(quoteCode));
            DragDropItemWidthBalance();
        }

        /// <summary>
        /// 移除一只产品
        /// </summary>
        public void StockRemove(QuoteCode quoteCode)
        {
            var item = quoteCode == null ? null : _items.FirstOrDefault(i => i.StockCode == quoteCode.ProdCode && i.MarketCode == quoteCode.MarketCode);
            if (item == null) return;
            _items.Remove(item);
            DragDropItemWidthBalance();
        }

        /// <summary>
        /// 把一批磁贴移到 targetIndex 之前（保持原有先后）；自选组的顺序同时写回自选股
        /// </summary>
        /// <param name="selectMoved">移动后选中移动的第一项</param>
        public void MoveItems(List<QuaberixQuoteSimpleBoardVM> sourceItems, int targetIndex, bool selectMoved)
        {
            var moving = _items.Where(sourceItems.Contains).ToList();
            if (moving.Count == 0) return;
            int insertAt = targetIndex - _items.Take(Math.Min(targetIndex, _items.Count)).Count(moving.Contains);
            foreach (var item in moving)
            {
                _items.Remove(item);
            }
            insertAt = Math.Max(0, Math.Min(insertAt, _items.Count));
            for (int i = 0; i < moving.Count; i++)
            {
                _items.Insert(insertAt + i, moving[i]);
            }
            if (IsIndividual)
            {
                var codes = moving.Select(m => new QuoteCode(m.StockCode, m.MarketCode)).ToList();
                UserContext.IndividualManager.MoveIndividualStock(codes, insertAt, UserContext.IndividualManager.IndividualStockName);
            }
            if (selectMoved)
            {
                SelectedItem = moving[0];
            }
        }

        /// <summary>
        /// 磁贴等宽排满一行（按 ItemsPerRow）
        /// </summary>
        public void DragDropItemWidthBalance()
        {
            if (ActualWidth <= 0 || ItemsPerRow <= 0) return;
            double width = Math.Floor((ActualWidth - Padding.Left - Padding.Right - 4) / ItemsPerRow);
            foreach (var item in _items)
            {
                item.ItemWidth = Math.Max(0, width);
            }
        }

        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot == null) return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                foreach (var item in _items.Where(i => i.StockCode == snapshot.ProdCode && i.MarketCode == snapshot.MarketCode))
                {
                    item.Update(snapshot);
                }
            }));
        }

        public void Dispose()
        {
            QuaberixContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;
            _items.Clear();
        }
    }
}
