/*
 * Shows the full bid and offer depth for one quote code as a grid of columns, plus a popup that
 * lists each order queued at one price. A code set through StockCodeKey is subscribed through
 * QuoteUtil. Each published snapshot for that code is passed to the dispatcher, where
 * UpdateSnapshot fetches the thousand-level book into _bidInfos and _offerInfos, fills the summary
 * in BidOffer and then fills the grid. ResizeBidOfferItems and FillBidOfferItems share those lists
 * and the Rows value, and they lay levels out column by column with Rows levels per group.
 * Connection and market-initialization events call Reload. Activation, deactivation, Dispose and
 * the return command subscribe or unsubscribe the code and the adapter handlers.
 */
using HSUCF.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Common.Keys;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;
using LiveCharts;
using LiveCharts.Wpf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using WPF_Core = HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// The template must supply an ItemsControl named PART_ItemsControl.
    /// OnComponentContentInitialized finds it in the visual tree. Until it is found, itemsControl
    /// stays null, and HandleSizeChanged, ResizeBidOfferItems and FillBidOfferItems all return
    /// without doing anything.
    /// </summary>
    [TemplatePart(Name = "PART_ItemsControl", Type = typeof(ItemsControl))]
    public class QuaberixQuoteWholeBidOffer : ComponentBase, IDisposable
    {
        /// <summary>
        /// The four command properties are plain fields that raise no change notice. Each is set
        /// once in the constructor, so a template that binds to them picks up the values that exist
        /// when the control is built.
        /// </summary>
        private ICommand _selectionChangedCommand;
        public ICommand SelectionChangedCommand
        {
            get { return _selectionChangedCommand; }
            set { _selectionChangedCommand = value; }
        }

        private ICommand _bidOfferDetailClick;
        public ICommand BidOfferDetailClick
        {
            get { return _bidOfferDetailClick; }
            set { _bidOfferDetailClick = value; }
        }

        private ICommand _mouseDoubleClick;
        public ICommand MouseDoubleClick
        {
            get { return _mouseDoubleClick; }
            set { _mouseDoubleClick = value; }
        }

        private ICommand _returnCommand;
        public ICommand ReturnCommand
        {
            get { return _returnCommand; }
            set { _returnCommand = value; }
        }

        /// <summary>
        /// Turns on the work in OnComponentActived and OnComponentDeactived. When it is false,
        /// activation does not resubscribe the code or create a detail window, and deactivation
        /// does not unsubscribe.
        /// </summary>
        public static DependencyProperty EnableActiveAndDeActiveProperty;
        public bool EnableActiveAndDeactive
        {
            get { return (bool)GetValue(EnableActiveAndDeActiveProperty); }
            set { SetValue(EnableActiveAndDeActiveProperty, value); }
        }

        public static readonly DependencyProperty BackspaceVisibleProperty;
        public Visibility BackspaceVisible
        {
            get { return (Visibility)GetValue(BackspaceVisibleProperty); }
            set { SetValue(BackspaceVisibleProperty, value); }
        }

        /// <summary>
        /// A change runs OnStockCodeKeyChanged, which sets _needInit and moves the quote
        /// subscription to the new code. A null value or an empty product or market code clears the
        /// display and drops the current code.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty;
        [Description("股票信息")]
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

        /// <summary>
        /// This is the number of decimals PriceToStr uses for every price shown. UpdateSnapshot
        /// overwrites it on the first snapshot that carries MarketInfo when PrecisionMode is
        /// QuoteDataPrecision (market precision) or None (-1). Any other mode keeps the value set
        /// here.
        /// </summary>
        public static readonly DependencyProperty PricePrecisionProperty;
        public int PricePrecision
        {
            get { return (int)GetValue(PricePrecisionProperty); }
            set { SetValue(PricePrecisionProperty, value); }
        }

        public static readonly DependencyProperty PrecisionModeProperty;
        public PrecisionMode PrecisionMode
        {
            get { return (PrecisionMode)GetValue(PrecisionModeProperty); }
            set { SetValue(PrecisionModeProperty, value); }
        }

        public static readonly DependencyProperty SpliterBrushProperty;
        public SolidColorBrush SpliterBrush
        {
            get { return (SolidColorBrush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        /// <summary>
        /// This text fills every field that has no value. FillBidOfferItems also uses it as a
        /// marker: a zero price is shown as this string, and HandleItemMouseDoubleClick ignores any
        /// cell whose Price equals it.
        /// </summary>
        public static readonly DependencyProperty NullDisplayStringProperty;
        [Description("空值或者默认显示字符串,默认为 -")]
        public string NullDisplayString
        {
            get { return (string)GetValue(NullDisplayStringProperty); }
            set { SetValue(NullDisplayStringProperty, value); }
        }

        public static readonly DependencyProperty ValueNormalBrushProperty;
        [Description("股票详情属性值正常颜色")]
        public SolidColorBrush ValueNormalBrush
        {
            get { return (SolidColorBrush)GetValue(ValueNormalBrushProperty); }
            set { SetValue(ValueNormalBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueUpBrushProperty;
        [Description("股票详情属性值上涨颜色")]
        public SolidColorBrush ValueUpBrush
        {
            get { return (SolidColorBrush)GetValue(ValueUpBrushProperty); }
            set { SetValue(ValueUpBrushProperty, value); }
        }

        public static readonly DependencyProperty ValueDownBrushProperty;
        [Description("股票详情属性值下跌颜色")]
        public SolidColorBrush ValueDownBrush
        {
            get { return (SolidColorBrush)GetValue(ValueDownBrushProperty); }
            set { SetValue(ValueDownBrushProperty, value); }
        }

        public static readonly DependencyProperty TitleBackgroundProperty;
        public SolidColorBrush TitleBackground
        {
            get { return (SolidColorBrush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty BidOfferTitleBackgroundProperty;
        public SolidColorBrush BidOfferTitleBackground
        {
            get { return (SolidColorBrush)GetValue(BidOfferTitleBackgroundProperty); }
            set { SetValue(BidOfferTitleBackgroundProperty, value); }
        }

        public static readonly DependencyProperty BidOfferLabelBackgroundProperty;
        public SolidColorBrush BidOfferLabelBackground
        {
            get { return (SolidColorBrush)GetValue(BidOfferLabelBackgroundProperty); }
            set { SetValue(BidOfferLabelBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemBackgroundProperty;
        public SolidColorBrush ItemBackground
        {
            get { return (SolidColorBrush)GetValue(ItemBackgroundProperty); }
            set { SetValue(ItemBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemMouseOverBackgroundProperty;
        public SolidColorBrush ItemMouseOverBackground
        {
            get { return (SolidColorBrush)GetValue(ItemMouseOverBackgroundProperty); }
            set { SetValue(ItemMouseOverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ItemSelectedBackgroundProperty;
        public SolidColorBrush ItemSelectedBackground
        {
            get { return (SolidColorBrush)GetValue(ItemSelectedBackgroundProperty); }
            set { SetValue(ItemSelectedBackgroundProperty, value); }
        }

        public static readonly DependencyProperty BigBidBrushProperty;
        public SolidColorBrush BigBidBrush
        {
            get { return (SolidColorBrush)GetValue(BigBidBrushProperty); }
            set { SetValue(BigBidBrushProperty, value); }
        }

        public static readonly DependencyProperty BigOfferBrushProperty;
        public SolidColorBrush BigOfferBrush
        {
            get { return (SolidColorBrush)GetValue(BigOfferBrushProperty); }
            set { SetValue(BigOfferBrushProperty, value); }
        }

        public static readonly DependencyProperty NormalBrushProperty;
        public SolidColorBrush NormalBrush
        {
            get { return (SolidColorBrush)GetValue(NormalBrushProperty); }
            set { SetValue(NormalBrushProperty, value); }
        }

        public static readonly DependencyProperty BidOfferMainForegroundProperty;
        public SolidColorBrush BidOfferMainForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferMainForegroundProperty); }
            set { SetValue(BidOfferMainForegroundProperty, value); }
        }

        public static readonly DependencyProperty BidOfferMainTitleForegroundProperty;
        public SolidColorBrush BidOfferMainTitleForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferMainTitleForegroundProperty); }
            set { SetValue(BidOfferMainTitleForegroundProperty, value); }
        }

        public static readonly DependencyProperty BidOfferForegroundProperty;
        public SolidColorBrush BidOfferForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferForegroundProperty); }
            set { SetValue(BidOfferForegroundProperty, value); }
        }

        public static readonly DependencyProperty BidOfferTitleForegroundProperty;
        public SolidColorBrush BidOfferTitleForeground
        {
            get { return (SolidColorBrush)GetValue(BidOfferTitleForegroundProperty); }
            set { SetValue(BidOfferTitleForegroundProperty, value); }
        }

        public static readonly DependencyProperty BackspaceForegroundProperty;
        public SolidColorBrush BackspaceForeground
        {
            get { return (SolidColorBrush)GetValue(BackspaceForegroundProperty); }
            set { SetValue(BackspaceForegroundProperty, value); }
        }

        public static readonly DependencyProperty DynamicForegroundProperty;
        public SolidColorBrush DynamicForeground
        {
            get { return (SolidColorBrush)GetValue(DynamicForegroundProperty); }
            set { SetValue(DynamicForegroundProperty, value); }
        }

        /// <summary>
        /// ItemHeight is the row height in ResizeBidOfferItems. It is taken out once for the title
        /// row, and then it divides the height left for each half of the book.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty;
        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public static readonly DependencyProperty ItemHeightProperty;
        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// The setter swaps the instance without raising a change notice. All code in this class
        /// changes the existing instance in place, so bindings made to it keep working.
        /// </summary>
        private WholeBidOfferViewModel _bidOffer = new WholeBidOfferViewModel();
        public WholeBidOfferViewModel BidOffer
        {
            get { return _bidOffer; }
            set
            {
                _bidOffer = value;
            }
        }

        /// <summary>
        /// One instance is shared with the detail window through a two-way binding and is reused
        /// for every level the user opens. ShowBidOfferDetail rebuilds its Items, and
        /// RefreshBidOfferDetail updates them in place.
        /// </summary>
        private BidOfferDetailModel _bidOfferDetail = new BidOfferDetailModel();
        public BidOfferDetailModel BidOfferDetail
        {
            get { return _bidOfferDetail; }
            set { _bidOfferDetail = value; }
        }

        /// <summary>
        /// This follows the detail window's visibility through HandleDetailWindowVisibleChanged.
        /// While it is true, ShowBidOfferDetail only changes the content and does not move the
        /// window, and RefreshBidOfferDetail updates the detail on each snapshot.
        /// </summary>
        public bool IsShowDetail
        {
            get { return GetValue(() => IsShowDetail); }
            set { SetValue(() => IsShowDetail, value); }
        }

        /// <summary>
        /// When true, the detail stops refreshing with each snapshot. Setting it back to false
        /// refreshes the detail at once, so it does not show stale orders until the next snapshot.
        /// The detail window can change this value through the two-way binding in BindDetailWindow.
        /// </summary>
        public bool IsStop
        {
            get { return GetValue(() => IsStop); }
            set
            {
                SetValue(() => IsStop, value);
                if (!IsStop)
                {
                    RefreshBidOfferDetail();
                }
            }
        }

        /// <summary>
        /// Columns is the number of column groups, and Rows is the number of levels in each group.
        /// ResizeBidOfferItems works both out from the control height and the size of the book.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty;
        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        public static readonly DependencyProperty RowsProperty;
        public int Rows
        {
            get { return (int)GetValue(RowsProperty); }
            set { SetValue(RowsProperty, value); }
        }

        /// <summary>
        /// This is a money threshold. CalcBigOrderVolume turns it into the order volume
        /// _bigOrderVolume, which marks big orders in the grid and in the detail list.
        /// </summary>
        public static readonly DependencyProperty BigOrderBalanceProperty;
        public decimal BigOrderBalance
        {
            get { return (decimal)GetValue(BigOrderBalanceProperty); }
            set { SetValue(BigOrderBalanceProperty, value); }
        }

        public static readonly DependencyProperty ColumnsMinWidthProperty;
        public double ColumnsMinWidth
        {
            get { return (double)GetValue(ColumnsMinWidthProperty); }
            set { SetValue(ColumnsMinWidthProperty, value); }
        }

        public static readonly DependencyProperty DetailColumnsProperty;
        public int DetailColumns
        {
            get { return (int)GetValue(DetailColumnsProperty); }
            set { SetValue(DetailColumnsProperty, value); }
        }

        /// <summary>
        /// _mic is passed to the thousand-level adapter calls, while _prodCode and _marketCode
        /// identify the subscription and filter snapshots. Empty strings mean no code is loaded,
        /// and Reload then does nothing.
        /// </summary>
        private string _mic;
        private string _prodCode;
        private string _marketCode;
        private ItemsControl itemsControl;
        /// <summary>
        /// Orders whose amount is at or above this volume are flagged as big. It is recomputed
        /// while _needInit is set.
        /// </summary>
        private decimal _bigOrderVolume;
        /// <summary>
        /// This is true after a code change or Reload. While set, the next usable snapshot resizes
        /// the grid, recomputes the big-order volume and applies the price precision. It is cleared
        /// only once a snapshot with MarketInfo arrives.
        /// </summary>
        private bool _needInit = true;
        /// <summary>
        /// These are the latest level lists, replaced as whole lists on each snapshot. Resize,
        /// fill, detail lookup and ResetEmptyItems all return early while either list is null.
        /// </summary>
        private List<ThousandLevelBidOfferInfo> _bidInfos;
        private List<ThousandLevelBidOfferInfo> _offerInfos;
        /// <summary>
        /// Each level's price is compared with this base price to get its up, down or flat state.
        /// </summary>
        private decimal _changeBasePrice;
        private int _sharesPerHand;
        /// <summary>
        /// The detail window is created lazily by ShowBidOfferDetail, or on each activation when
        /// EnableActiveAndDeactive is set. Deactivation and Dispose drop the reference.
        /// </summary>
        private BidOfferDetailWindow _detailWindow;
        /// <summary>
        /// This is the list box that last had a selection. HandleSelectionChanged uses it so that
        /// only one column group shows a selected item at a time.
        /// </summary>
        private ListBox _lastListBox;
        /// <summary>
        /// This is passed to GetThousandLevelSnapshot after the 0 argument and bounds how many
        /// levels are requested for each side.
        /// </summary>
        private int _maxLevelCount = 1000;
        public static readonly DependencyProperty OfferBigBrushProperty;
        public SolidColorBrush OfferBigBrush
        {
            get { return (SolidColorBrush)GetValue(OfferBigBrushProperty); }
            set { SetValue(OfferBigBrushProperty, value); }
        }

        public static readonly DependencyProperty BidBigBrushProperty;
        public SolidColorBrush BidBigBrush
        {
            get
            {
                return (SolidColorBrush)GetValue(BidBigBrushProperty);
            }
            set
            {
                SetValue(BidBigBrushProperty, value);
            }
        }

        /// <summary>
        /// The event is registered with Direct routing, so only handlers attached to this control
        /// receive it. It carries the code, side, price and level index of the item that was
        /// double-clicked.
        /// </summary>
        [Description("档位双击事件")]
        public event RoutedEventHandler QuaberixQuoteWholeBidOfferMouseDoubleClick
        {
            add { AddHandler(QuaberixQuoteWholeBidOfferMouseDoubleClickEvent, value); }
            remove { RemoveHandler(QuaberixQuoteWholeBidOfferMouseDoubleClickEvent, value); }
        }

        public static readonly RoutedEvent QuaberixQuoteWholeBidOfferMouseDoubleClickEvent;
        [Description("单击返回按钮事件")]
        public event BackSpaceEventHandler BackSpaceClicked
        {
            add { AddHandler(BackSpaceClickedEvent, value); }
            remove { RemoveHandler(BackSpaceClickedEvent, value); }
        }

        public static readonly RoutedEvent BackSpaceClickedEvent;
        /// <summary>
        /// BackSpaceEventArgs is built without a routed event, so this method sets it before
        /// raising. Without that, RaiseEvent would have no event to route. The event bubbles to
        /// parent elements.
        /// </summary>
        protected virtual void OnBackSpaceClicked(BackSpaceEventArgs args)
        {
            args.RoutedEvent = QuaberixQuoteWholeBidOffer.BackSpaceClickedEvent;
            RaiseEvent(args);
        }

        /// <summary>
        /// Registers all dependency properties with their defaults, the two routed events and the
        /// default style key. For example, ItemHeight defaults to 22, Rows and Columns to 10,
        /// DetailColumns to 5, PricePrecision to 2, NullDisplayString to "-" and BigOrderBalance to
        /// 200000.
        /// </summary>
        static QuaberixQuoteWholeBidOffer()
        {
            EnableActiveAndDeActiveProperty = DependencyProperty.Register("EnableActiveAndDeActive", typeof(bool), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(false));
            BackspaceVisibleProperty = DependencyProperty.Register("BackspaceVisible", typeof(Visibility), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(Visibility.Collapsed));
            // Only StockCodeKey has a change callback. Changing any other property has no effect
            // until the code reads it again.
            StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(null, OnStockCodeKeyChanged));
            PricePrecisionProperty = DependencyProperty.Register("PricePrecision", typeof(int), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(2));
            PrecisionModeProperty = DependencyProperty.Register("PrecisionMode", typeof(PrecisionMode), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(PrecisionMode.QuoteDataPrecision));
            SpliterBrushProperty = DependencyProperty.Register("SpliterBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
            NullDisplayStringProperty = DependencyProperty.Register("NullDisplayString", typeof(string), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata("-"));
            ValueNormalBrushProperty = DependencyProperty.Register("ValueNormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(235, 238, 244))));
            ValueUpBrushProperty = DependencyProperty.Register("ValueUpBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 102, 112))));
            ValueDownBrushProperty = DependencyProperty.Register("ValueDownBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            TitleBackgroundProperty = DependencyProperty.Register("TitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BidOfferTitleBackgroundProperty = DependencyProperty.Register("BidOfferTitleBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BidOfferLabelBackgroundProperty = DependencyProperty.Register("BidOfferLabelBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            ItemBackgroundProperty = DependencyProperty.Register("ItemBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            ItemMouseOverBackgroundProperty = DependencyProperty.Register("ItemMouseOverBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            ItemSelectedBackgroundProperty = DependencyProperty.Register("ItemSelectedBackground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BigBidBrushProperty = DependencyProperty.Register("BigBidBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BigOfferBrushProperty = DependencyProperty.Register("BigOfferBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            NormalBrushProperty = DependencyProperty.Register("NormalBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BidOfferMainForegroundProperty = DependencyProperty.Register("BidOfferMainForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BidOfferMainTitleForegroundProperty = DependencyProperty.Register("BidOfferMainTitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BidOfferForegroundProperty = DependencyProperty.Register("BidOfferForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BidOfferTitleForegroundProperty = DependencyProperty.Register("BidOfferTitleForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            BackspaceForegroundProperty = DependencyProperty.Register("BackspaceForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            DynamicForegroundProperty = DependencyProperty.Register("DynamicForeground", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(45, 231, 210))));
            ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(256.0));
            ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(22.0));
            ColumnsProperty = DependencyProperty.Register("Columns", typeof(int), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(10));
            RowsProperty = DependencyProperty.Register("Rows", typeof(int), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(10));
            BigOrderBalanceProperty = DependencyProperty.Register("BigOrderBalance", typeof(decimal), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(200000.0M));
            ColumnsMinWidthProperty = DependencyProperty.Register("ColumnsMinWidth", typeof(double), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(43.0));
            DetailColumnsProperty = DependencyProperty.Register("DetailColumns", typeof(int), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(5));
            OfferBigBrushProperty = DependencyProperty.Register("OfferBigBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
            BidBigBrushProperty = DependencyProperty.Register("BidBigBrush", typeof(SolidColorBrush), typeof(QuaberixQuoteWholeBidOffer), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
            // The double-click event uses Direct routing and the return event uses Bubble routing,
            // so a parent container can handle BackSpaceClicked but not the double-click.
            QuaberixQuoteWholeBidOfferMouseDoubleClickEvent = EventManager.RegisterRoutedEvent("QuaberixQuoteWholeBidOfferMouseDoubleClick", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(QuaberixQuoteWholeBidOffer));
            BackSpaceClickedEvent = EventManager.RegisterRoutedEvent("BackSpaceClicked", RoutingStrategy.Bubble, typeof(BackSpaceEventHandler), typeof(QuaberixQuoteWholeBidOffer));
            // Overriding the default style key makes WPF look up the theme style for this type,
            // and that style supplies the template with PART_ItemsControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteWholeBidOffer), new FrameworkPropertyMetadata(typeof(QuaberixQuoteWholeBidOffer)));
        }

        /// <summary>
        /// The lock object is static, so ResizeBidOfferItems and FillBidOfferItems take turns
        /// across every instance of the control. C# locks are re-entrant on the same thread, so
        /// FillBidOfferItems can call ResizeBidOfferItems while it already holds the lock.
        /// </summary>
        private static readonly object _syncRoot = new object();
        /// <summary>
        /// In the designer, nothing is subscribed and the commands stay null. At run time, the
        /// constructor wires the event aggregator, the four commands and the resize handler. The
        /// adapter events are wired later, in OnComponentContentInitialized.
        /// </summary>
        public QuaberixQuoteWholeBidOffer()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            UcfContext.EventAggregator.Subscribe(this, null);
            SelectionChangedCommand = new RelayCommand<object>(HandleSelectionChanged);
            MouseDoubleClick = new RelayCommand<ExCommandParameter>(HandleItemMouseDoubleClick);
            BidOfferDetailClick = new RelayCommand<object>(HandleBidOfferDetailClick);
            ReturnCommand = new RelayCommand<object>(HandleReturn);
            SizeChanged += new SizeChangedEventHandler(HandleSizeChanged);
        }

        /// <summary>
        /// The snapshot lists are kept by reference and replace the previous ones. A null
        /// thousandLevelSnapshot throws here; UpdateSnapshot's catch handles it, so that update is
        /// logged and skipped.
        /// </summary>
        private void SetBidOfferInfos(QuoteSnapshot snapshot, ThousandLevelSnapshot thousandLevelSnapshot)
        {
            _bidInfos = thousandLevelSnapshot.BidInfoGroup;
            _offerInfos = thousandLevelSnapshot.OfferInfoGroup;
            _changeBasePrice = snapshot.ChangeBasePrice;
            _sharesPerHand = snapshot.SharesPerHand;
        }

        /// <summary>
        /// Loads the orders at one price level into BidOfferDetail and shows the popup near the
        /// cursor unless it is already visible. Offer items look up _offerInfos and ask for Sell
        /// orders; bid items use _bidInfos and Buy orders.
        /// </summary>
        private void ShowBidOfferDetail(BidOfferItemViewModel item)
        {
            BidOfferDetail.DetailType = item.ItemType;
            BidOfferDetail.Index = item.Index;
            if (item.ItemType == BidOfferType.Offer)
            {
                // Item indexes are one-based strings and level indexes are zero-based numbers. An
                // item with Index "3" matches the level whose Index is 2. If no level matches,
                // nothing changes and no window opens.
                ThousandLevelBidOfferInfo bidOfferInfo = _offerInfos?.FirstOrDefault(p => (p.Index + 1).ToString() == item.Index);
                if (bidOfferInfo == null)
                {
                    return;
                }

                // A zero price is shown as NullDisplayString. Items is cleared and rebuilt from
                // the start here, while RefreshBidOfferDetail changes it in place.
                BidOfferDetail.Price = bidOfferInfo.EntrustPrice == 0 ? NullDisplayString : QuoteUtil.PriceToStr(bidOfferInfo.EntrustPrice, PricePrecision);
                BidOfferDetail.Items.Clear();
                BidOfferDetail.DetailState = item.State;
                try
                {
                    ThousandLevelEntrustDetailInfo entrustDetailInfo =
                        QuaberixContext.QuoteAdapter.GetThousandLevelEntrustDetail(_prodCode, _mic, bidOfferInfo.EntrustPrice, EntrustDirection.Sell);
                    entrustDetailInfo?.EntrustDetailInfoGroup?.ForEach(p =>
                    {
                        BidOfferDetailItemModel detailItem = new BidOfferDetailItemModel();
                        detailItem.Volume = (uint)p.EntrustAmount;
                        // EntrustAmount is cast to uint for display, and the flag compares the
                        // unconverted amount with the volume threshold.
                        detailItem.IsBigOrder = p.EntrustAmount >= _bigOrderVolume;
                        BidOfferDetail.Items.Add(detailItem);
                    });
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuaberixQuoteWholeBidOffer ShowBidOfferDetail", HSLogLevel.Error);
                }
            }
            else
            {
                // This branch matches the offer branch, using the bid levels and
                // EntrustDirection.Buy.
                ThousandLevelBidOfferInfo bidOfferInfo = _bidInfos?.FirstOrDefault(p => (p.Index + 1).ToString() == item.Index);
                if (bidOfferInfo == null)
                {
                    return;
                }

                BidOfferDetail.Price = bidOfferInfo.EntrustPrice == 0 ? NullDisplayString : QuoteUtil.PriceToStr(bidOfferInfo.EntrustPrice, PricePrecision);
                BidOfferDetail.Items.Clear();
                BidOfferDetail.DetailState = item.State;
                try
                {
                    ThousandLevelEntrustDetailInfo entrustDetailInfo =
                        QuaberixContext.QuoteAdapter.GetThousandLevelEntrustDetail(_prodCode, _mic, bidOfferInfo.EntrustPrice, EntrustDirection.Buy);
                    entrustDetailInfo?.EntrustDetailInfoGroup?.ForEach(p =>
                    {
                        BidOfferDetailItemModel detailItem = new BidOfferDetailItemModel();
                        detailItem.Volume = (uint)p.EntrustAmount;
                        detailItem.IsBigOrder = p.EntrustAmount >= _bigOrderVolume;
                        BidOfferDetail.Items.Add(detailItem);
                    });
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuaberixQuoteWholeBidOffer ShowBidOfferDetail", HSLogLevel.Error);
                }
            }

            // If the window is already visible, the updated BidOfferDetail reaches it through the
            // binding, so it is not moved or shown again.
            if (IsShowDetail) return;
            if (_detailWindow == null)
            {
                _detailWindow = new BidOfferDetailWindow();
                BindDetailWindow();
            }

            POINT p2 = new POINT();
            Win32.GetCursorPos(ref p2);
            // The window opens 8 px right of and below the cursor, in screen coordinates from
            // GetCursorPos. _detailWindow is created above if OnComponentActived has not created it.
            _detailWindow.Left = p2.X + 8;
            _detailWindow.Top = p2.Y + 8;
            _detailWindow.Owner = QuaberixContext.MainWidow;
            _detailWindow.Show();
        }

        /// <summary>
        /// Does nothing until the template part is found or while the control is hidden. The resize
        /// runs before the fill so that newly added cells get values straight away instead of
        /// staying blank until the next snapshot.
        /// </summary>
        private void HandleSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (itemsControl == null || !IsVisible)
            {
                return;
            }

            ResizeBidOfferItems();
            FillBidOfferItems();
        }

        /// <summary>
        /// Binds the window's look, sizes, IsStop and BidOfferDetail to this control with two-way
        /// bindings, so values set in the window are written back here. An IsStop change made in
        /// the window therefore reaches the IsStop setter, which refreshes the detail.
        /// </summary>
        private void BindDetailWindow()
        {
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.ColumnsMinWidthProperty, new Binding() { Path = new PropertyPath(ColumnsMinWidthProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.DetailColumnsProperty, new Binding() { Path = new PropertyPath(DetailColumnsProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.SpliterBrushProperty, new Binding() { Path = new PropertyPath(SpliterBrushProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.IsStopProperty, new Binding() { Path = new PropertyPath("IsStop"), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.BidOfferForegroundProperty, new Binding() { Path = new PropertyPath(BidOfferForegroundProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.TitleBackgroundProperty, new Binding() { Path = new PropertyPath(TitleBackgroundProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.BidOfferDetailProperty, new Binding() { Path = new PropertyPath("BidOfferDetail"), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.ValueNormalBrushProperty, new Binding() { Path = new PropertyPath(ValueNormalBrushProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.ValueUpBrushProperty, new Binding() { Path = new PropertyPath(ValueUpBrushProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.ValueDownBrushProperty, new Binding() { Path = new PropertyPath(ValueDownBrushProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.OfferBigBrushProperty, new Binding() { Path = new PropertyPath(OfferBigBrushProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            BindingOperations.SetBinding(_detailWindow, BidOfferDetailWindow.BidBigBrushProperty, new Binding() { Path = new PropertyPath(BidBigBrushProperty.Name), Mode = BindingMode.TwoWay, Source = this });
            // The visibility handler keeps IsShowDetail in step with the window, including when
            // the window is closed or hidden from its own side.
            _detailWindow.IsVisibleChanged += HandleDetailWindowVisibleChanged;
        }

        /// <summary>
        /// Turns BigOrderBalance into an order volume. For example, a balance of 200000 with
        /// ChangeBasePrice 10 and SharesPerHand 100 gives 200000 / (10 * 100) = 200, so any level
        /// or order of 200 or more is flagged.
        /// </summary>
        private void CalcBigOrderVolume(QuoteSnapshot snapshot)
        {
            try
            {
                _bigOrderVolume = BigOrderBalance / (snapshot.ChangeBasePrice * snapshot.SharesPerHand);
            }
            catch (Exception ex)
            {
                // A zero price or lot size makes the decimal division throw. The threshold is then
                // reset to zero and the error is logged.
                _bigOrderVolume = default(decimal);
                QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteWholeBidOffer_set_StockCodeKey", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Fills the summary row: total bid and offer in lots, each side's share of the combined
        /// total, and a price for each side with its up or down state.
        /// </summary>
        private void UpdateBidOfferSummary(QuoteSnapshot snapshot)
        {
            // A zero lot size would make the decimal division throw. The amounts are shown as
            // NullDisplayString and the method stops, so the percentage and price fields keep
            // their earlier values.
            if (snapshot.SharesPerHand == 0)
            {
                BidOffer.BidAmount = NullDisplayString;
                BidOffer.OfferAmount = NullDisplayString;
                return;
            }

            // Totals are divided by the lot size and rounded to a whole number, with halves
            // rounded up. For example, a TotalBid of 12350 with 100 per lot gives 123.5, shown as
            // 124.
            BidOffer.BidAmount = Math.Round(snapshot.TotalBid / snapshot.SharesPerHand, 0, MidpointRounding.AwayFromZero).ToString();
            BidOffer.OfferAmount = Math.Round(snapshot.TotalOffer / snapshot.SharesPerHand, 0, MidpointRounding.AwayFromZero).ToString();
            decimal amount = snapshot.TotalBid + snapshot.TotalOffer;
            if (amount == 0)
            {
                BidOffer.BidPct = NullDisplayString;
                BidOffer.OfferPct = NullDisplayString;
            }
            else
            {
                // The bid share is rounded to four decimals before formatting, and the offer share
                // is 1 minus it, so the two add up to 100.00%. For example, bid 300 and offer 100
                // give 0.75, shown as 75.00% and 25.00%.
                decimal pct = Math.Round(snapshot.TotalBid / amount, 4, MidpointRounding.AwayFromZero);
                BidOffer.BidPct = pct.ToString("0.00%");
                BidOffer.OfferPct = (1 - pct).ToString("0.00%");
            }

            // When a weighted average price is zero, that side shows the last price instead, and
            // its state compares the last price with the base price.
            if (snapshot.WAvgBidPrice == 0)
            {
                BidOffer.BidState = GetRiseDirection(snapshot.LastPrice - snapshot.ChangeBasePrice);
                BidOffer.BidPX = snapshot.LastPrice.ToString();
            }
            else
            {
                BidOffer.BidState = GetRiseDirection(snapshot.WAvgBidPrice - snapshot.ChangeBasePrice);
                BidOffer.BidPX = snapshot.WAvgBidPrice.ToString();
            }

            if (snapshot.WAvgOfferPrice == 0)
            {
                BidOffer.OfferState = GetRiseDirection(snapshot.LastPrice - snapshot.ChangeBasePrice);
                BidOffer.OfferPX = snapshot.LastPrice.ToString();
            }
            else
            {
                BidOffer.OfferState = GetRiseDirection(snapshot.WAvgOfferPrice - snapshot.ChangeBasePrice);
                BidOffer.OfferPX = snapshot.WAvgOfferPrice.ToString();
            }
        }

        /// <summary>
        /// Resets every text field in the summary and removes all column groups. An empty group
        /// list makes the next FillBidOfferItems call resize before filling, which rebuilds the
        /// grid.
        /// </summary>
        private void ClearBidOffer()
        {
            BidOffer.BidAmount = NullDisplayString;
            BidOffer.BidPct = NullDisplayString;
            BidOffer.BidPX = NullDisplayString;
            BidOffer.Change = NullDisplayString;
            BidOffer.ChangePct = NullDisplayString;
            BidOffer.MarketCode = NullDisplayString;
            BidOffer.ProCode = NullDisplayString;
            BidOffer.Name = NullDisplayString;
            BidOffer.OfferAmount = NullDisplayString;
            BidOffer.State = RiseDirection.Normal;
            BidOffer.OfferPct = NullDisplayString;
            BidOffer.OfferPX = NullDisplayString;
            BidOffer.Price = NullDisplayString;
            BidOffer.BidOfferItems.Clear();
        }

        /// <summary>
        /// Marks the control for re-initialization before switching codes, so the first snapshot of
        /// the new code recomputes the layout, the threshold and the precision.
        /// </summary>
        private static void OnStockCodeKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteWholeBidOffer quaberixQuoteWholeBidOffer = d as QuaberixQuoteWholeBidOffer;
            if (quaberixQuoteWholeBidOffer != null)
            {
                quaberixQuoteWholeBidOffer._needInit = true;
                quaberixQuoteWholeBidOffer.ChangeQuoteCode(e.NewValue as QuoteCode);
            }
        }

        /// <summary>
        /// Checks the code on the calling thread and then queues UpdateSnapshot on the dispatcher.
        /// Snapshots for any other code are dropped before they are queued.
        /// </summary>
        private void HandleQuotePublished(object sender, QuoteSnapshot snapshot)
        {
            if (!snapshot.ProdCode.Equals(_prodCode) || !snapshot.MarketCode.Equals(_marketCode))
            {
                return;
            }

            Dispatcher.BeginInvoke(new Action(() => { UpdateSnapshot(snapshot); }));
        }

        /// <summary>
        /// Starts from an empty code, finds the grid's ItemsControl and subscribes to the adapter's
        /// publish, connect and market-initialized events, which Dispose removes. It then loads
        /// StockCodeKey if that was set before the content was ready.
        /// </summary>
        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
            ResetQuoteCode();
            itemsControl = VisualTreeOper.FindFirstVisualChild<ItemsControl>(this, "PART_ItemsControl");
            QuaberixContext.QuoteAdapter.OnPublished += HandleQuotePublished;
            QuaberixContext.QuoteAdapter.OnConnected += new OnServerStatusChangedEventHandler(HandleServerConnected);
            QuaberixContext.QuoteAdapter.OnMarketInitialized += new OnMarketInitializedEventHandler(HandleMarketInitialized);
            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                ChangeQuoteCode(StockCodeKey);
            }
        }

        private void HandleMarketInitialized(object sender, ServerInfo serverInfo, MarketInfo marketInfo)
        {
            Dispatcher.BeginInvoke(new Action(() => { Reload(); }));
        }

        private void HandleServerConnected(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            Dispatcher.BeginInvoke(new Action(() => { Reload(); }));
        }

        /// <summary>
        /// This is async void, so the caller does not wait for it. Any exception raised inside is
        /// logged here instead of being passed on.
        /// </summary>
        private async void ChangeQuoteCode(QuoteCode value)
        {
            // Does nothing before the content is initialized or while the control is inactive.
            // OnComponentContentInitialized, and OnComponentActived when EnableActiveAndDeactive
            // is set, call it again with the current StockCodeKey.
            if (!IsComponentContentInitialized || !IsActived)
            {
                return;
            }

            try
            {
                // The old code is unsubscribed and the display cleared before the new code is
                // stored. On the first call the old code is the pair of empty strings set by
                // ResetQuoteCode.
                await QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
                ClearBidOffer();
                if (null == value || string.IsNullOrEmpty(value.ProdCode) || string.IsNullOrEmpty(value.MarketCode))
                {
                    ResetQuoteCode();
                    return;
                }

                // The fields are set before subscribing, so that HandleQuotePublished accepts the
                // new code's snapshots as soon as they arrive.
                _prodCode = value.ProdCode;
                _marketCode = value.MarketCode;
                _mic = value.Mic;
                QuoteUtil.SubscribeQuote(this, value.ProdCode, value.MarketCode);
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogException(ex, "QuaberixQuoteWholeBidOffer QuoteCodeChanged", HSLogLevel.Error);
            }
        }

        private void ResetQuoteCode()
        {
            _prodCode = string.Empty;
            _marketCode = string.Empty;
            ClearBidOffer();
        }

        /// <summary>
        /// Runs on the dispatcher for each accepted snapshot. It fetches the thousand-level book,
        /// initializes once per code, updates the header and summary, fills the grid and refreshes
        /// the open detail. Any exception is logged and that update is skipped.
        /// </summary>
        private void UpdateSnapshot(QuoteSnapshot a)
        {
            try
            {
                // Checked again because the code can change between queuing the snapshot and
                // running it. Snapshots from Reload also arrive without passing through
                // HandleQuotePublished.
                if (!a.ProdCode.Equals(_prodCode) || !a.MarketCode.Equals(_marketCode))
                {
                    return;
                }

                // A halted or stopped security clears the display and skips the book fetch.
                if (a.TradeStatus == TradeStatus.Halt || a.TradeStatus == TradeStatus.Stop)
                {
                    ClearBidOffer();
                    return;
                }

                ThousandLevelSnapshot thousandLevelSnapshot =
                    QuaberixContext.QuoteAdapter.GetThousandLevelSnapshot(_prodCode, _mic, 0, _maxLevelCount);
                SetBidOfferInfos(a, thousandLevelSnapshot);
                // The layout is sized before CalcBigOrderVolume, and both run again on each
                // snapshot until _needInit is cleared.
                if (_needInit)
                {
                    ResizeBidOfferItems();
                    CalcBigOrderVolume(a);
                    // _needInit is cleared only inside this check. A snapshot without MarketInfo
                    // leaves the initialization to be repeated by the next snapshot.
                    if (a.MarketInfo != null)
                    {
                        switch (this.PrecisionMode)
                        {
                            case PrecisionMode.QuoteDataPrecision:
                                if (a.MarketInfo != null)
                                {
                                    this.PricePrecision = a.MarketInfo.PricePrecision;
                                }

                                break;
                            case PrecisionMode.None:
                                // Precision -1 is passed to PriceToStr for every price while
                                // PrecisionMode is None.
                                this.PricePrecision = -1;
                                break;
                            default:
                                break;
                        }

                        _needInit = false;
                    }
                }

                BidOffer.Name = a.Name;
                BidOffer.ProCode = a.ProdCode;
                BidOffer.MarketCode = a.MarketCode;
                BidOffer.Price = a.LastPrice == 0 ? NullDisplayString : QuoteUtil.PriceToStr(a.LastPrice, PricePrecision);
                BidOffer.Change = QuoteUtil.PriceToStr(a.Change, PricePrecision);
                // A positive change gets a plus sign and a negative one gets a minus sign with the
                // absolute value. For example, 1.5 shows as +1.50% and -2.345 shows as -2.35%
                // under the two-decimal format.
                if (a.ChangePct > 0)
                {
                    BidOffer.ChangePct = string.Format("+{0}%", a.ChangePct.ToString("0.00"));
                }
                else
                {
                    BidOffer.ChangePct = string.Format("-{0}%", Math.Abs(a.ChangePct).ToString("0.00"));
                }

                BidOffer.State = GetRiseDirection(a.Change);
                // The summary comes first, then the grid, then the detail. The grid and detail
                // both read the lists and _bigOrderVolume set above.
                UpdateBidOfferSummary(a);
                FillBidOfferItems();
                RefreshBidOfferDetail();
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "QuaberixQuoteWholeBidOffer UpdateSnapShot", HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Keeps the open detail in step with the newest book. It looks up the level by the side
        /// and index stored in BidOfferDetail and reloads that price's orders. It does nothing
        /// while IsStop is set, while the window is hidden, or before any book has arrived.
        /// </summary>
        private void RefreshBidOfferDetail()
        {
            if (_offerInfos == null || _bidInfos == null)
            {
                return;
            }

            if (!IsStop && IsShowDetail)
            {
                ThousandLevelBidOfferInfo bidOfferInfo;
                if (BidOfferDetail.DetailType == BidOfferType.Offer)
                {
                    // The level is found by its one-based index, not by price, so after the book
                    // moves the detail follows whichever price is now at that position.
                    bidOfferInfo = _offerInfos.FirstOrDefault(p => (p.Index + 1).ToString() == BidOfferDetail.Index);
                }
                else
                {
                    bidOfferInfo = _bidInfos.FirstOrDefault(p => (p.Index + 1).ToString() == BidOfferDetail.Index);
                }

                if (bidOfferInfo == null)
                {
                    return;
                }

                BidOfferDetail.Price = bidOfferInfo.EntrustPrice == 0 ? NullDisplayString : QuoteUtil.PriceToStr(bidOfferInfo.EntrustPrice, PricePrecision);
                // Unlike ShowBidOfferDetail, which copies the item's State, this works out the
                // state from the level price and the base price.
                BidOfferDetail.DetailState = GetRiseDirection(bidOfferInfo.EntrustPrice - _changeBasePrice);
                EntrustDirection entrustDirection = BidOfferDetail.DetailType == BidOfferType.Offer ? EntrustDirection.Sell : EntrustDirection.Buy;
                ThousandLevelEntrustDetailInfo entrustDetailInfo = null;
                try
                {
                    entrustDetailInfo = QuaberixContext.QuoteAdapter.GetThousandLevelEntrustDetail(_prodCode, _mic, bidOfferInfo.EntrustPrice, entrustDirection);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuaberixQuoteWholeBidOffer ShowBidOfferDetail", HSLogLevel.Error);
                }

                if (entrustDetailInfo != null)
                {
                    if (entrustDetailInfo.EntrustDetailInfoGroup != null)
                    {
                        // Trailing items are removed first so the list length matches the new
                        // order count. For example, 5 shown and 3 new leaves 3 items to update in
                        // place; 2 shown and 4 new updates 2 and appends 2.
                        int removeCount = BidOfferDetail.Items.Count - entrustDetailInfo.EntrustDetailInfoGroup.Count;
                        if (removeCount > 0)
                        {
                            for (int i = 0; i < removeCount; i++)
                            {
                                BidOfferDetail.Items.RemoveAt(BidOfferDetail.Items.Count - 1);
                            }
                        }

                        // Existing item models are reused and only their values change, so the
                        // window's item containers are kept rather than rebuilt on every snapshot.
                        for (int i = 0; i < entrustDetailInfo.EntrustDetailInfoGroup.Count; i++)
                        {
                            EntrustDetailInfo ed = entrustDetailInfo.EntrustDetailInfoGroup[i];
                            if (BidOfferDetail.Items.Count < i + 1)
                            {
                                BidOfferDetailItemModel bidOfferDetail = new BidOfferDetailItemModel();
                                bidOfferDetail.Volume = (uint)ed.EntrustAmount;
                                bidOfferDetail.IsBigOrder = ed.EntrustAmount >= _bigOrderVolume;
                                BidOfferDetail.Items.Add(bidOfferDetail);
                            }
                            else
                            {
                                BidOfferDetail.Items[i].Volume = (uint)ed.EntrustAmount;
                                BidOfferDetail.Items[i].IsBigOrder = ed.EntrustAmount >= _bigOrderVolume;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works out Rows from the control height and Columns from the book size, then makes
        /// BidOfferItems hold exactly Columns groups of Rows items each. It returns without
        /// changing anything when the height leaves no room for a row.
        /// </summary>
        private void ResizeBidOfferItems()
        {
            if (itemsControl == null || _offerInfos == null || _bidInfos == null)
            {
                return;
            }

            lock (_syncRoot)
            {
                try
                {
                    // Half of the height left after one title row and 3 pixels. For example,
                    // ActualHeight 500 with ItemHeight 22 gives (500 - 22 - 3) / 2 = 237.5, so
                    // Rows = floor(237.5 / 22) = 10.
                    double height = (itemsControl.ActualHeight - ItemHeight - 3) / 2;
                    if (height <= 0)
                    {
                        return;
                    }

                    int itemCount = Math.Max(_offerInfos.Count(), _bidInfos.Count());
                    int rows = (int)Math.Floor(height / ItemHeight);
                    if (rows == 0)
                    {
                        return;
                    }

                    Rows = rows;
                    // This is a ceiling division. With 95 levels on the longer side and 10 rows,
                    // 95 / 10 = 9 with a remainder, so there are 10 columns. With 1000 levels
                    // there are 100. An empty book gives 0 and stops here.
                    int columns = itemCount / rows;
                    if (itemCount % rows != 0)
                    {
                        columns++;
                    }

                    if (columns == 0)
                    {
                        return;
                    }

                    Columns = columns;
                    // A positive surplus means groups must be removed and a negative one means
                    // groups must be added, in line with AdjustGroupCount.
                    int itemcount = BidOffer.BidOfferItems.Count - Columns;
                    AdjustGroupCount(itemcount);
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QUABERIX.Component.Quote.QuaberixQuoteWholeBidOffer", HSLogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Removes groups from the end or appends empty groups to match the surplus. Then every
        /// group, old or new, is padded or trimmed to Rows items on both sides and renumbered,
        /// because Rows may have changed as well.
        /// </summary>
        private void AdjustGroupCount(int surplus)
        {
            if (surplus > 0)
            {
                for (int i = 0; i < surplus; i++)
                {
                    BidOffer.BidOfferItems.RemoveAt(BidOffer.BidOfferItems.Count - 1);
                }
            }
            else
            {
                for (int i = 0; i < Math.Abs(surplus); i++)
                {
                    BidOfferItemGroupViewModel groupViewModel = new BidOfferItemGroupViewModel();
                    BidOffer.BidOfferItems.Add(groupViewModel);
                }
            }

            for (int i = 0; i < BidOffer.BidOfferItems.Count; i++)
            {
                AdjustItemCount(i, BidOfferType.Offer);
                AdjustItemCount(i, BidOfferType.Bid);
                ResetEmptyItems(i, BidOfferType.Offer);
                ResetEmptyItems(i, BidOfferType.Bid);
            }
        }

        /// <summary>
        /// Pads or trims one group's list on the given side to exactly Rows items. New items are
        /// empty placeholders. Removal always takes from the end, so the surviving items keep their
        /// positions.
        /// </summary>
        private void AdjustItemCount(int groupIndex, BidOfferType type)
        {
            if (type == BidOfferType.Bid)
            {
                int cou = BidOffer.BidOfferItems[groupIndex].BidItemsSource.Count;
                int hisCou = cou - Rows;
                if (hisCou < 0)
                {
                    for (int i = 0; i < Math.Abs(hisCou); i++)
                    {
                        // cou is read once before the loop, so every item added in one call gets
                        // the same starting Index. ResetEmptyItems, which AdjustGroupCount calls
                        // next, renumbers each item.
                        BidOfferItemViewModel bidOfferItemViewModel = CreateEmptyItem(cou + 1 + groupIndex * Rows);
                        bidOfferItemViewModel.ItemType = BidOfferType.Bid;
                        BidOffer.BidOfferItems[groupIndex].BidItemsSource.Add(bidOfferItemViewModel);
                    }
                }
                else if (hisCou > 0)
                {
                    for (int i = 0; i < hisCou; i++)
                    {
                        BidOffer.BidOfferItems[groupIndex].BidItemsSource.RemoveAt(BidOffer.BidOfferItems[groupIndex].BidItemsSource.Count - 1);
                    }
                }
            }
            else
            {
                int cou = BidOffer.BidOfferItems[groupIndex].OfferItemsSource.Count;
                int hisCou = cou - Rows;
                if (hisCou < 0)
                {
                    for (int i = 0; i < Math.Abs(hisCou); i++)
                    {
                        BidOfferItemViewModel bidOfferItemViewModel = CreateEmptyItem(cou + 1 + groupIndex * Rows);
                        bidOfferItemViewModel.ItemType = BidOfferType.Offer;
                        BidOffer.BidOfferItems[groupIndex].OfferItemsSource.Add(bidOfferItemViewModel);
                    }
                }
                else if (hisCou > 0)
                {
                    for (int i = 0; i < hisCou; i++)
                    {
                        BidOffer.BidOfferItems[groupIndex].OfferItemsSource.RemoveAt(BidOffer.BidOfferItems[groupIndex].OfferItemsSource.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Gives every cell its one-based level number for its place in the grid and blanks the
        /// cells past the end of the book. Cells that are still inside the book keep their old
        /// values until FillBidOfferItems overwrites them.
        /// </summary>
        private void ResetEmptyItems(int groupIndex, BidOfferType type)
        {
            if (_bidInfos == null || _offerInfos == null)
            {
                return;
            }

            if (type == BidOfferType.Bid)
            {
                for (int i = 0; i < BidOffer.BidOfferItems[groupIndex].BidItemsSource.Count; i++)
                {
                    // The level number runs down each column and then on to the next. For example,
                    // with Rows 10, the fifth cell of group 3 is 5 + 3 * 10 = 35, and it is
                    // blanked if the list holds fewer than 35 levels.
                    int num = i + 1 + groupIndex * Rows;
                    BidOfferItemViewModel bidOfferItemViewModel = BidOffer.BidOfferItems[groupIndex].BidItemsSource[i];
                    bidOfferItemViewModel.Index = num.ToString();
                    if (_bidInfos.Count < num)
                    {
                        bidOfferItemViewModel.Amount = NullDisplayString;
                        bidOfferItemViewModel.IsBidOrder = false;
                        bidOfferItemViewModel.Price = NullDisplayString;
                        bidOfferItemViewModel.State = RiseDirection.Normal;
                    }
                }
            }
            else
            {
                for (int i = 0; i < BidOffer.BidOfferItems[groupIndex].OfferItemsSource.Count; i++)
                {
                    int num = i + 1 + groupIndex * Rows;
                    BidOfferItemViewModel bidOfferItemViewModel = BidOffer.BidOfferItems[groupIndex].OfferItemsSource[i];
                    bidOfferItemViewModel.Index = num.ToString();
                    if (_offerInfos.Count < num)
                    {
                        bidOfferItemViewModel.Amount = NullDisplayString;
                        bidOfferItemViewModel.IsBidOrder = false;
                        bidOfferItemViewModel.Price = NullDisplayString;
                        bidOfferItemViewModel.State = RiseDirection.Normal;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a placeholder cell with the given number and NullDisplayString for price and
        /// amount. The caller sets ItemType.
        /// </summary>
        private BidOfferItemViewModel CreateEmptyItem(int index)
        {
            return new BidOfferItemViewModel
            {
                Index = index.ToString(),
                Amount = NullDisplayString,
                IsBidOrder = false,
                Price = NullDisplayString,
                State = RiseDirection.Normal
            };
        }

        /// <summary>
        /// Copies the current book into the grid cells, offers first and then bids. The level at
        /// position i goes to group i / Rows and row i % Rows. Failures, such as a cell that does
        /// not exist, are logged and stop the fill.
        /// </summary>
        private void FillBidOfferItems()
        {
            if (itemsControl == null || _offerInfos == null || _bidInfos == null)
            {
                return;
            }

            lock (_syncRoot)
            {
                try
                {
                    // A zero Rows would leave no cell to write into.
                    if (Rows <= 0)
                    {
                        return;
                    }

                    // Resizing inside the held lock works because the lock is re-entrant on the
                    // same thread. If the resize cannot make room, for example because the height
                    // is too small, the fill below throws and is logged.
                    if (Math.Max(_offerInfos.Count, _bidInfos.Count) > Rows * BidOffer.BidOfferItems.Count)
                    {
                        ResizeBidOfferItems();
                    }

                    int col = 0;
                    int row = 0;
                    for (int i = 0; i < _offerInfos.Count; i++)
                    {
                        ThousandLevelBidOfferInfo bidOfferInfo = _offerInfos[i];
                        // Levels fill top to bottom and then move to the next column. This needs
                        // BidOfferItems to hold at least ceil(Count / Rows) groups of Rows items
                        // each. If the level lists have grown since the last resize, the grid is
                        // resized above before filling.
                        if (row >= Rows)
                        {
                            col++;
                            row = 0;
                        }

                        BidOfferItemViewModel bidOfferItemViewModel = BidOffer.BidOfferItems[col].OfferItemsSource[row];
                        bidOfferItemViewModel.ItemType = BidOfferType.Offer;
                        // The cell shows the book's own index plus one, so after a fill the
                        // numbering follows the adapter's levels rather than the cell position
                        // that ResetEmptyItems assigned.
                        bidOfferItemViewModel.Index = (bidOfferInfo.Index + 1).ToString();
                        bidOfferItemViewModel.Price = bidOfferInfo.EntrustPrice == 0 ? NullDisplayString : QuoteUtil.PriceToStr(bidOfferInfo.EntrustPrice, PricePrecision);
                        bidOfferItemViewModel.Amount = bidOfferInfo.TotalEntrustAmount.ToString();
                        bidOfferItemViewModel.State = GetRiseDirection(bidOfferInfo.EntrustPrice - _changeBasePrice);
                        // IsBidOrder is the big-order flag for both sides. It is true when the
                        // total amount at the level reaches _bigOrderVolume.
                        bidOfferItemViewModel.IsBidOrder = bidOfferInfo.TotalEntrustAmount >= _bigOrderVolume;
                        row++;
                    }

                    // The bid pass starts again at the first cell of the first group and writes to
                    // BidItemsSource in the same column-major order.
                    col = 0;
                    row = 0;
                    for (int i = 0; i < _bidInfos.Count; i++)
                    {
                        ThousandLevelBidOfferInfo bidOfferInfo = _bidInfos[i];
                        if (row >= Rows)
                        {
                            col++;
                            row = 0;
                        }

                        BidOfferItemViewModel bidOfferItemViewModel = BidOffer.BidOfferItems[col].BidItemsSource[row];
                        bidOfferItemViewModel.ItemType = BidOfferType.Bid;
                        bidOfferItemViewModel.Index = (bidOfferInfo.Index + 1).ToString();
                        bidOfferItemViewModel.Price = bidOfferInfo.EntrustPrice == 0 ? NullDisplayString : QuoteUtil.PriceToStr(bidOfferInfo.EntrustPrice, PricePrecision);
                        bidOfferItemViewModel.Amount = bidOfferInfo.TotalEntrustAmount.ToString();
                        bidOfferItemViewModel.State = GetRiseDirection(bidOfferInfo.EntrustPrice - _changeBasePrice);
                        bidOfferItemViewModel.IsBidOrder = bidOfferInfo.TotalEntrustAmount >= _bigOrderVolume;
                        row++;
                    }
                }
                catch (Exception ex)
                {
                    QuoteLogger.Logger.LogException(ex, "QuaberixQuoteWholeBidOffer SetBidOfferItemValue", HSLogLevel.Error);
                }
            }
        }

        /// <summary>
        /// Reloads the current code from a fresh snapshot. It does nothing when no code is loaded.
        /// The display is cleared and _needInit set first, so the reply rebuilds the layout and the
        /// threshold.
        /// </summary>
        public void Reload()
        {
            if (string.IsNullOrEmpty(_prodCode) || string.IsNullOrEmpty(_marketCode))
            {
                return;
            }

            _needInit = true;
            ClearBidOffer();
            try
            {
                // The adapter's callback is sent to the dispatcher so that UpdateSnapshot always
                // runs on the UI thread, as it does for published snapshots.
                QuaberixContext.QuoteAdapter.GetSnapshot(_prodCode, _marketCode, null, p => Dispatcher.BeginInvoke(new Action(() => { UpdateSnapshot(p); })));
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, ex.Message, HSLogLevel.Error);
            }
        }

        /// <summary>
        /// Runs each time the component becomes active. When EnableActiveAndDeactive is set, it
        /// resubscribes StockCodeKey and creates and binds a new detail window.
        /// </summary>
        protected override void OnComponentActived(RoutedEventArgs e)
        {
            base.OnComponentActived(e);
            // When activation handling is off, the detail window is never created here, so
            // ShowBidOfferDetail creates it when needed.
            if (!EnableActiveAndDeactive)
            {
                return;
            }

            if (StockCodeKey != null && !string.IsNullOrEmpty(StockCodeKey.ProdCode) && !string.IsNullOrEmpty(StockCodeKey.MarketCode))
            {
                ChangeQuoteCode(StockCodeKey);
            }

            // A new window replaces any earlier one on each activation, so the bindings and the
            // visibility handler always point at the window now in use.
            _detailWindow = new BidOfferDetailWindow();
            BindDetailWindow();
        }

        /// <summary>
        /// When EnableActiveAndDeactive is set, drops the subscription for the current code and the
        /// detail window reference. The unsubscribe call is not awaited.
        /// </summary>
        protected override void OnComponentDeactived(RoutedEventArgs e)
        {
            base.OnComponentDeactived(e);
            if (!EnableActiveAndDeactive)
            {
                return;
            }

            QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
            _detailWindow = null;
        }

        /// <summary>
        /// Maps a price difference to a state. For example, 0.05 gives Up, -0.05 gives Down and 0
        /// gives Normal. Callers pass a price minus the base price, or the change itself.
        /// </summary>
        private RiseDirection GetRiseDirection(decimal change)
        {
            if (change == 0)
            {
                return RiseDirection.Normal;
            }
            else if (change > 0)
            {
                return RiseDirection.Up;
            }

            return RiseDirection.Down;
        }

        /// <summary>
        /// Undoes the subscriptions made in the constructor and in OnComponentContentInitialized,
        /// and drops the current quote subscription. Removing a newly built delegate works because
        /// delegates with the same target and method are equal.
        /// </summary>
        public void Dispose()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
            QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
            SizeChanged -= new SizeChangedEventHandler(HandleSizeChanged);
            QuaberixContext.QuoteAdapter.OnPublished -= HandleQuotePublished;
            QuaberixContext.QuoteAdapter.OnConnected -= new OnServerStatusChangedEventHandler(HandleServerConnected);
            QuaberixContext.QuoteAdapter.OnMarketInitialized -= new OnMarketInitializedEventHandler(HandleMarketInitialized);
            _detailWindow = null;
        }

        /// <summary>
        /// Each column group has its own list box. When a selection is made in a different list
        /// box, the previous one is cleared, so only one cell in the whole grid stays selected.
        /// </summary>
        private void HandleSelectionChanged(object parameter)
        {
            ExCommandParameter exCommandParameter = parameter as ExCommandParameter;
            if (exCommandParameter == null)
            {
                return;
            }

            ListBox listBox = exCommandParameter.Sender as ListBox;
            if (_lastListBox == null)
            {
                _lastListBox = listBox;
            }
            else if (_lastListBox != listBox)
            {
                _lastListBox.UnselectAll();
                _lastListBox = listBox;
            }
        }

        /// <summary>
        /// Finds the cell under the double-click by hit-testing the visual tree and raises the
        /// double-click event for it. Clicks that land outside a ListBoxItem, or on an empty cell,
        /// are ignored.
        /// </summary>
        private void HandleItemMouseDoubleClick(ExCommandParameter parameter)
        {
            if (null == parameter)
            {
                return;
            }

            MouseButtonEventArgs eventArgs = parameter.EventArgs as MouseButtonEventArgs;
            if (null == eventArgs || eventArgs.Source == null)
            {
                return;
            }

            // This local variable hides the itemsControl field and refers to whichever items
            // control raised the event.
            ItemsControl itemsControl = eventArgs.Source as ItemsControl;
            if (null == itemsControl)
            {
                return;
            }

            Point position = eventArgs.GetPosition(itemsControl);
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(itemsControl, position);
            if (null == hitTestResult)
            {
                return;
            }

            ListBoxItem listBoxItem = TreeHelper.TryFindParent<ListBoxItem>(hitTestResult.VisualHit);
            if (null == listBoxItem)
            {
                return;
            }

            BidOfferItemViewModel bidOfferItem = listBoxItem.DataContext as BidOfferItemViewModel;
            // An empty cell, or a level with a zero price, shows NullDisplayString as its price.
            // Both are ignored here.
            if (null == bidOfferItem || bidOfferItem.Price == NullDisplayString)
            {
                return;
            }

            // The event carries a new QuoteCode built from the loaded code fields, not the
            // StockCodeKey instance.
            QuoteCode quotecode = new QuoteCode();
            quotecode.ProdCode = _prodCode;
            quotecode.MarketCode = _marketCode;
            QuaberixQuoteWholeBidOfferEventArgs wholeBidOfferEventArgs = new QuaberixQuoteWholeBidOfferEventArgs(quotecode, QuaberixQuoteWholeBidOffer.QuaberixQuoteWholeBidOfferMouseDoubleClickEvent)
            {
                Type = bidOfferItem.ItemType,
                Price = bidOfferItem.Price,
                Index = bidOfferItem.Index
            };
            RaiseEvent(wholeBidOfferEventArgs);
        }

        /// <summary>
        /// Opens the detail for the cell that was clicked, using that element's DataContext.
        /// Parameters that are not mouse button events, or that have no BidOfferItemViewModel
        /// behind them, are ignored.
        /// </summary>
        private void HandleBidOfferDetailClick(object parameter)
        {
            ExCommandParameter exCommandParameter = parameter as ExCommandParameter;
            if (exCommandParameter == null)
            {
                return;
            }

            FrameworkElement sender = exCommandParameter.Sender as FrameworkElement;
            MouseButtonEventArgs eventArgs = exCommandParameter.EventArgs as MouseButtonEventArgs;
            if (null == sender || null == eventArgs || sender.DataContext == null)
            {
                return;
            }

            BidOfferItemViewModel viewModel = sender.DataContext as BidOfferItemViewModel;
            if (null == viewModel)
            {
                return;
            }

            ShowBidOfferDetail(viewModel);
        }

        /// <summary>
        /// Visibility changes are ignored while the component is inactive, so IsShowDetail keeps
        /// its last value until the component is active again.
        /// </summary>
        private void HandleDetailWindowVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsActived)
            {
                return;
            }

            // This reads _detailWindow, the window the handler was attached to as long as it has
            // not been replaced.
            IsShowDetail = _detailWindow.IsVisible;
        }

        /// <summary>
        /// Hides this control and its detail window. If a code is set, it drops the subscription
        /// and raises the bubbling BackSpaceClicked event with a copy of StockCodeKey's product and
        /// market codes.
        /// </summary>
        private void HandleReturn(object parameter)
        {
            Visibility = Visibility.Collapsed;
            _detailWindow?.Hide();
            if (StockCodeKey != null)
            {
                QuoteUtil.UnSubscribeQuote(this, _prodCode, _marketCode);
                OnBackSpaceClicked(new BackSpaceEventArgs(new QuoteCode() { ProdCode = StockCodeKey.ProdCode, MarketCode = StockCodeKey.MarketCode }));
            }
        }
    }
}
