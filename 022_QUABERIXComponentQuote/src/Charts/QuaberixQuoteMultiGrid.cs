using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A page of small stock charts laid out in a square grid (Mode: 4, 9 or 16 cells). The host
    /// fills a page by answering RequireQuoteCodeEvent.
    /// </summary>
    public class QuaberixQuoteMultiGrid : ItemsControl
    {
        public static readonly DependencyProperty ModeProperty =
            DependencyProperty.Register("Mode", typeof(QuoteGridMode), typeof(QuaberixQuoteMultiGrid), new PropertyMetadata(QuoteGridMode.Four, OnModeChanged));

        public static readonly DependencyProperty ShowBidOfferProperty =
            DependencyProperty.Register("ShowBidOffer", typeof(Visibility), typeof(QuaberixQuoteMultiGrid), new PropertyMetadata(Visibility.Collapsed, OnShowBidOfferChanged));

        public static readonly DependencyProperty ShowTrendIndicatorProperty =
            DependencyProperty.Register("ShowTrendIndicator", typeof(bool), typeof(QuaberixQuoteMultiGrid), new PropertyMetadata(false, OnShowTrendIndicatorChanged));

        private int lastPageCount;

        static QuaberixQuoteMultiGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMultiGrid), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMultiGrid)));
        }

        public QuaberixQuoteMultiGrid()
        {
            ItemsSource = new ObservableCollection<QuoteGridItemModel>();
        }

        /// <summary>The host asks for the codes of a page.</summary>
        public event EventHandler<RequireQuoteCodeEventArgs> RequireQuoteCodeEvent;

        public new ObservableCollection<QuoteGridItemModel> ItemsSource
        {
            get { return (ObservableCollection<QuoteGridItemModel>)base.ItemsSource; }
            set { base.ItemsSource = value; }
        }

        public QuoteGridMode Mode
        {
            get { return (QuoteGridMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        public Visibility ShowBidOffer
        {
            get { return (Visibility)GetValue(ShowBidOfferProperty); }
            set { SetValue(ShowBidOfferProperty, value); }
        }

        public bool ShowTrendIndicator
        {
            get { return (bool)GetValue(ShowTrendIndicatorProperty); }
            set { SetValue(ShowTrendIndicatorProperty, value); }
        }

        /// <summary>Number of rows (and columns) of the grid for the current mode.</summary>
        public int Columns => Mode == QuoteGridMode.Custom ? Math.Max(1, (int)Math.Ceiling(Math.Sqrt(ItemsSource.Count))) : (int)Math.Sqrt((int)Mode);

        /// <summary>
        /// Loads one page: asks the host for up to Mode codes starting at startIndex and shows
        /// them. Returns the page count the host reported.
        /// </summary>
        public int InitGrid(int pageIndex, int startIndex)
        {
            var args = new RequireQuoteCodeEventArgs(pageIndex, Mode == QuoteGridMode.Custom ? ItemsSource.Count : (int)Mode, startIndex);
            RequireQuoteCodeEvent?.Invoke(this, args);
            if (args.StockCodes != null)
            {
                ItemsSource.Clear();
                int index = 0;
                foreach (var item in args.StockCodes)
                {
                    item.ShowBidOffer = ShowBidOffer;
                    item.RowIndex = index / Columns;
                    item.ColumnIndex = index % Columns;
                    ItemsSource.Add(item);
                    index++;
                }
            }
            lastPageCount = args.PageCount;
            return args.PageCount;
        }

        /// <summary>Shows another code in the first cell.</summary>
        public void ChangeQuoteCode(QuoteCode value)
        {
            if (ItemsSource.Count > 0)
            {
                ItemsSource[0].StockCodeKey = value;
            }
        }

        private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Another cell count changes the pages: the host reloads the current one.
            var grid = (QuaberixQuoteMultiGrid)d;
            UcfContext.EventAggregator.Publish(new MultiGridPageCountChangedMessage(grid.lastPageCount), false, grid.GetHashCode().ToString());
        }

        private static void OnShowBidOfferChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (var item in ((QuaberixQuoteMultiGrid)d).ItemsSource)
            {
                item.ShowBidOffer = (Visibility)e.NewValue;
            }
        }

        private static void OnShowTrendIndicatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (var item in ((QuaberixQuoteMultiGrid)d).ItemsSource)
            {
                item.ShowTrendIndicator = (bool)e.NewValue;
            }
        }
    }

    /// <summary>
    /// One cell of QuaberixQuoteMultiGrid.
    /// </summary>
    public class QuoteGridItemModel : ViewModelBase
    {
        public QuoteGridItemModel(QuoteCode stockCodeKey, StockChartType stockChartType, bool showTrendIndicator, Visibility showBidOffer, int rowIndex, int columnIndex)
        {
            StockCodeKey = stockCodeKey;
            StockChartType = stockChartType;
            ShowTrendIndicator = showTrendIndicator;
            ShowBidOffer = showBidOffer;
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public QuoteCode StockCodeKey
        {
            get { return GetValue(() => StockCodeKey); }
            set { SetValue(() => StockCodeKey, value); }
        }

        public StockChartType StockChartType
        {
            get { return GetValue(() => StockChartType); }
            set { SetValue(() => StockChartType, value); }
        }

        public bool ShowTrendIndicator
        {
            get { return GetValue(() => ShowTrendIndicator); }
            set { SetValue(() => ShowTrendIndicator, value); }
        }

        public Visibility ShowBidOffer
        {
            get { return GetValue(() => ShowBidOffer); }
            set { SetValue(() => ShowBidOffer, value); }
        }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }
    }

    /// <summary>
    /// QuaberixQuoteMultiGrid asks for the codes of a page; the handler sets PageCount and the codes.
    /// </summary>
    public class RequireQuoteCodeEventArgs : EventArgs
    {
        public RequireQuoteCodeEventArgs(int pageIndex, int requireQuoteCount, int startIndex)
        {
            PageIndex = pageIndex;
            RequireQuoteCount = requireQuoteCount;
            StartIndex = startIndex;
        }

        public int PageIndex { get; }

        public int RequireQuoteCount { get; }

        public int StartIndex { get; }

        public int PageCount { get; set; }

        public IList<QuoteGridItemModel> StockCodes { get; private set; }

        public void SetStockCodes(IList<QuoteGridItemModel> stockCodes)
        {
            StockCodes = stockCodes;
        }
    }

    /// <summary>
    /// Published by a QuaberixQuoteMultiGrid (its hash code as the source id) when its pages change.
    /// </summary>
    public class MultiGridPageCountChangedMessage
    {
        public MultiGridPageCountChangedMessage(int pageCount)
        {
            PageCount = pageCount;
        }

        public int PageCount { get; }
    }
}
