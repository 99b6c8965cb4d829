/*
 * Shows one quote code across several chart periods by filling the item list of a templated
 * multi-grid part. OnApplyTemplate finds that part and, when a code is already set, adds four
 * items: single day, day, 5-minute and 60-minute. It then runs the mode handler, which adds five
 * more items (multi-day, week, month, 15-minute and 30-minute) when Mode is Nine and the list
 * holds exactly four. A later code change either points every existing item at the new code or, on
 * a list of at most one item, adds the same four and reapplies Nine. The control also listens on
 * the event aggregator and resets its grid on page-count messages tagged with that grid's hash
 * code.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using QUABERIX.Core;
using QUABERIX.Common.Models;
using HSUCF.WPF.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 多周期分析终端控件
    /// </summary>
    [TemplatePart(Name = PART_MultiGrid, Type = typeof(QuaberixQuoteMultiGrid))]
    public class QuaberixQuoteMultiPeriodChart : ComponentBase, IHandle<MultiGridPageCountChangedMessage>
    {
        /// <summary>
        /// OnApplyTemplate throws if the template has no element of this name that is a
        /// QuaberixQuoteMultiGrid.
        /// </summary>
        private const string PART_MultiGrid = "PART_QuoteMultiGrid";

        /// <summary>
        /// Assigned only in OnApplyTemplate. Every property callback returns at once while this is
        /// null, so changes made before the template is applied reach the grid only through what
        /// OnApplyTemplate replays.
        /// </summary>
        private QuaberixQuoteMultiGrid myQuoteMultiGrid;
        /// <summary>
        /// 当前报价列表
        /// </summary>
        public ObservableCollection<QuoteGridItemModel> ItemsSource
        {
            get { return (ObservableCollection<QuoteGridItemModel>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public static DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
                                                        "ItemsSource",
                                                        typeof(ObservableCollection<QuoteGridItemModel>),
                                                        typeof(QuaberixQuoteMultiPeriodChart),
                                                        new PropertyMetadata(new ObservableCollection<QuoteGridItemModel>())
                                                      );


        public QuoteCode QuoteCode
        {
            get { return (QuoteCode)GetValue(QuoteCodeProperty); }
            set { SetValue(QuoteCodeProperty, value); }
        }

        /// <summary>
        /// The default is null, so OnApplyTemplate adds no items until a code is set. Later changes
        /// go through QuoteCodeProperty_PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty QuoteCodeProperty = DependencyProperty.Register(
                "QuoteCode", typeof(QuoteCode), typeof(QuaberixQuoteMultiPeriodChart)
                , new PropertyMetadata(null, new PropertyChangedCallback(QuoteCodeProperty_PropertyChanged)));

        /// <summary>
        /// Defaults to Four. A Four-to-Nine change grows a four-item list to nine, but switching
        /// back only sets the grid's Mode; no items are removed.
        /// </summary>
        public static DependencyProperty ModeProperty = DependencyProperty.Register(
                                                        "Mode",
                                                        typeof(QuoteGridMode),
                                                         typeof(QuaberixQuoteMultiPeriodChart),
                                                        new PropertyMetadata(QuoteGridMode.Four, new PropertyChangedCallback(ModeProperty_PropertyChanged))
                                                      );
        /// <summary>
        /// 终端类型
        /// </summary>
        public QuoteGridMode Mode
        {
            get { return (QuoteGridMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }

        /// <summary>
        /// Defaults to true. The callback maps the bool to Visible or Collapsed on the grid, not on
        /// the items already built.
        /// </summary>
        public static DependencyProperty ShowBidOfferProperty = DependencyProperty.Register(
                                                        "ShowBidOffer",
                                                        typeof(bool),
                                                        typeof(QuaberixQuoteMultiPeriodChart),
                                                        new PropertyMetadata(true, new PropertyChangedCallback(ShowBidOfferProperty_PropertyChanged))
                                                      );
        public bool ShowBidOffer
        {
            get { return (bool)GetValue(ShowBidOfferProperty); }
            set { SetValue(ShowBidOfferProperty, value); }
        }

        public static DependencyProperty PageDescriptionForegroundProperty = DependencyProperty.Register(
                                                        "PageDescriptionForeground",
                                                        typeof(SolidColorBrush),
                                                        typeof(QuaberixQuoteMultiPeriodChart),
                                                        new PropertyMetadata(new SolidColorBrush(Colors.White))
                                                      );
        public SolidColorBrush PageDescriptionForeground
        {
            get { return (SolidColorBrush)GetValue(PageDescriptionForegroundProperty); }
            set { SetValue(PageDescriptionForegroundProperty, value); }
        }

        public static DependencyProperty PageDescriptionProperty = DependencyProperty.Register(
                                                        "PageDescription",
                                                        typeof(string),
                                                        typeof(QuaberixQuoteMultiPeriodChart),
                                                        new PropertyMetadata(string.Empty)
                                                      );
        public string PageDescription
        {
            get { return (string)GetValue(PageDescriptionProperty); }
            set { SetValue(PageDescriptionProperty, value); }
        }

        /// <summary>
        /// Has no change callback. The value reaches the grid only when OnApplyTemplate or the mode
        /// handler copies it, and each new item gets it when created.
        /// </summary>
        public static DependencyProperty ShowTrendIndicatorProperty = DependencyProperty.Register(
                                                "ShowTrendIndicator",
                                                typeof(bool),
                                                typeof(QuaberixQuoteMultiPeriodChart),
                                                new PropertyMetadata(false)
                                              );
        public bool ShowTrendIndicator
        {
            get { return (bool)GetValue(ShowTrendIndicatorProperty); }
            set { SetValue(ShowTrendIndicatorProperty, value); }
        }

        public QuaberixQuoteMultiPeriodChart()
        {
            // Registers this instance with the aggregator so MsgHandle receives
            // MultiGridPageCountChangedMessage.
            UcfContext.EventAggregator.Subscribe(this, null);

        }

        static QuaberixQuoteMultiPeriodChart()
        {
            // Points the default style key at this type, so its look comes from the theme style
            // keyed by QuaberixQuoteMultiPeriodChart.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteMultiPeriodChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteMultiPeriodChart)));
        }

        private static void ModeProperty_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as QuaberixQuoteMultiPeriodChart;
            if (null == ctrl || null == ctrl.myQuoteMultiGrid) { return; }
            // Copied on every mode change because ShowTrendIndicator has no callback of its own.
            ctrl.myQuoteMultiGrid.ShowTrendIndicator = ctrl.ShowTrendIndicator;
            // Only a list of exactly four grows. For example, the four seeded items plus these
            // five make nine. A list of zero, five or nine items is left as it is, so repeating a
            // Nine change does not add duplicates.
            if (ctrl.Mode == QuoteGridMode.Nine && ctrl.myQuoteMultiGrid.ItemsSource.Count == 4)
            {
                // Visibility is pushed to the grid first and passed to each new item, so the added
                // items match the grid's setting.
                Visibility t = ctrl.ShowBidOffer ? Visibility.Visible : Visibility.Collapsed;
                ctrl.myQuoteMultiGrid.ShowBidOffer = t;
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.MultiDay, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Week, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Month, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Minute15, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Minute30, ctrl.ShowTrendIndicator, t, 0, 0));
            }
            // Set after the items are added, so the grid already holds nine items when it receives
            // Nine.
            ctrl.myQuoteMultiGrid.Mode = ctrl.Mode;
        }
        private static void ShowBidOfferProperty_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as QuaberixQuoteMultiPeriodChart;
            if (null == ctrl || null == ctrl.myQuoteMultiGrid) { return; }
            if ((bool)e.NewValue)
            {
                ctrl.myQuoteMultiGrid.ShowBidOffer = Visibility.Visible;
            }
            else
            {
                ctrl.myQuoteMultiGrid.ShowBidOffer = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 股票代码属性更改时触发
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void QuoteCodeProperty_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as QuaberixQuoteMultiPeriodChart;
            if ( null == ctrl || null == ctrl.myQuoteMultiGrid) { return; }

            // With two or more items, only each item's StockCodeKey is changed; the count and
            // periods stay as they are.
            if (ctrl.myQuoteMultiGrid.ItemsSource.Count > 1)
            {
                foreach (var item in ctrl.myQuoteMultiGrid.ItemsSource)
                {
                    item.StockCodeKey = ctrl.QuoteCode;
                }
            }
            else
            {
                // Zero or one item. From zero, this adds four items and Nine then adds five,
                // giving nine. From one, the list reaches five, and the Nine branch, which needs
                // exactly four, does not extend it.
                Visibility t = ctrl.ShowBidOffer ? Visibility.Visible : Visibility.Collapsed;
                ctrl.myQuoteMultiGrid.ShowBidOffer = t;
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.SingleDay, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Day, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Minute5, ctrl.ShowTrendIndicator, t, 0, 0));
                ctrl.myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(ctrl.QuoteCode, StockChartType.Minute60, ctrl.ShowTrendIndicator, t, 0, 0));
                if (ctrl.Mode == QuoteGridMode.Nine)
                {
                    // Calls the mode handler with old and new values both set to the current mode,
                    // only so that the five extra periods are added. In Four mode the four items
                    // are enough.
                    ModeProperty_PropertyChanged(ctrl, new DependencyPropertyChangedEventArgs(ModeProperty, ctrl.Mode, ctrl.Mode));
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            myQuoteMultiGrid = GetTemplateChild(PART_MultiGrid) as QuaberixQuoteMultiGrid;

            if (null == myQuoteMultiGrid)
            {
                // The exception carries the part name when the part is missing or of another type.
                throw new ArgumentNullException(PART_MultiGrid);
            }
            myQuoteMultiGrid.RequireQuoteCodeEvent += new EventHandler<RequireQuoteCodeEventArgs>(myQuoteMultiGrid_RequireQuoteCodeEvent);
            myQuoteMultiGrid.ShowTrendIndicator = ShowTrendIndicator;
            // With no code yet, the list stays empty. A later QuoteCode change then reaches the
            // else branch, since the count is zero, and adds the items there.
            if (null != QuoteCode)
            {
                Visibility t = ShowBidOffer ? Visibility.Visible : Visibility.Collapsed;
                myQuoteMultiGrid.ShowBidOffer = t;
                myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(QuoteCode, StockChartType.SingleDay, ShowTrendIndicator, t, 0, 0));
                myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(QuoteCode, StockChartType.Day, ShowTrendIndicator, t, 0, 0));
                myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(QuoteCode, StockChartType.Minute5, ShowTrendIndicator, t, 0, 0));
                myQuoteMultiGrid.ItemsSource.Add(new QuoteGridItemModel(QuoteCode, StockChartType.Minute60, ShowTrendIndicator, t, 0, 0));
            }
            // Replays the current mode so that a Nine set before the template was applied still
            // adds its five items and reaches the grid.
            ModeProperty_PropertyChanged(this, new DependencyPropertyChangedEventArgs(ModeProperty, Mode, Mode));
        }
        private void myQuoteMultiGrid_RequireQuoteCodeEvent(object sender, RequireQuoteCodeEventArgs e)
        {
        }

        /// <summary>
        /// Handles page-count messages from the aggregator. Messages that arrive before the
        /// template is applied are ignored, because the grid field is still null.
        /// </summary>
        public void MsgHandle(MultiGridPageCountChangedMessage value, string srcHandleID = null)
        {
            // A message with no source id is dropped at once.
            if (null == srcHandleID) { return; }
            if (null != myQuoteMultiGrid)
            {
                // The source id must equal this grid's hash code as a string. Messages meant for
                // other grid instances on the same aggregator are skipped.
                if (srcHandleID != myQuoteMultiGrid.GetHashCode().ToString()) { return; }

                
                myQuoteMultiGrid.InitGrid(1, 0);
            }
        }
    }
}
