/*
 * Defines a templated WPF control that hosts a QuaberixQuoteStockChart part and republishes that
 * chart's info panel values as dependency properties the template can show. The static constructor
 * ties the control to its theme style, OnApplyTemplate hooks Loaded, and the first Loaded finds
 * the "_wrapper" part, subscribes to its InfoPanelUpdated event and fills ChartTypeCollection with
 * the selectable periods. From then on, each InfoPanelUpdated call copies the amplitude, change
 * and last price texts and brushes into the matching properties. Changing ShowBidOffer rebuilds
 * ChartTypeCollection with a shorter period list, so which list is shown depends on whether that
 * change came before or after load.
 */
namespace QUABERIX.Component.Quote
{
    using global::QUABERIX.Common.Models;
    using global::QUABERIX.Core;
    using ModulusFE;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// The methods here write ChartTypeCollection and the six price text and colour properties.
    /// ChartType, StockCodeKey, ProdName and ShowTrendIndicator are only stored; no code in this
    /// class reads them.
    /// </summary>
    public class QuaberixQuoteSimpleChart : ComponentBase
    {
        /// <summary>
        /// Keeps OnLoaded's setup to one run, even though Loaded can fire again and OnApplyTemplate
        /// may have attached the handler more than once.
        /// </summary>
        private bool _isLoaded = false;
        /// <summary>
        /// Defaults to null and holds a list only after OnLoaded or a ShowBidOffer change assigns a
        /// new collection, so anything reading it earlier sees no items.
        /// </summary>
        public static DependencyProperty ChartTypeCollectionProperty = DependencyProperty.Register("ChartTypeCollection", typeof(ObservableCollection<StockChartType>), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(null));
        /// <summary>
        /// 默认图形类型
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(StockChartType.SingleDay));
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(null));
        public static DependencyProperty ProdNameProperty = DependencyProperty.Register("ProdName", typeof(string), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(string.Empty));
        public static DependencyProperty AmplitudeProperty = DependencyProperty.Register("Amplitude", typeof(string), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(string.Empty));
        /// <summary>
        /// The default is one white SolidColorBrush object shared by every instance that has no
        /// value of its own; OnInfoPanelUpdated replaces the value rather than changing that brush.
        /// </summary>
        public static DependencyProperty AmplitudeForeColorProperty = DependencyProperty.Register("AmplitudeForeColor", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public static DependencyProperty ChangePriceProperty = DependencyProperty.Register("ChangePrice", typeof(string), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(string.Empty));
        public static DependencyProperty ChangePriceForeColorProperty = DependencyProperty.Register("ChangePriceForeColor", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));
        public static DependencyProperty LastPriceProperty = DependencyProperty.Register("LastPrice", typeof(string), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(string.Empty));
        public static DependencyProperty LastPriceForeColorProperty = DependencyProperty.Register("LastPriceForeColor", typeof(SolidColorBrush), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 255, 255))));

        public static DependencyProperty ShowTrendIndicatorProperty = DependencyProperty.Register("ShowTrendIndicator", typeof(bool), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to Visible, and WPF runs the callback only when the value actually changes, so
        /// setting Visible on a fresh control leaves ChartTypeCollection alone.
        /// </summary>
        public static DependencyProperty ShowBidOfferProperty = DependencyProperty.Register("ShowBidOffer", typeof(Visibility), typeof(QuaberixQuoteSimpleChart), new PropertyMetadata(Visibility.Visible, OnShowBidOfferChanged));

        /// <summary>
        /// Replaces ChartTypeCollection with a new ten-period list that has no Year entry, whatever
        /// the new visibility is. For example, if ShowBidOffer becomes Collapsed before load, this
        /// builds ten items and OnLoaded later swaps in its eleven; if it changes after load, these
        /// ten replace the eleven.
        /// </summary>
        private static void OnShowBidOfferChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast and null check make the callback ignore any other kind of
            // DependencyObject.
            QuaberixQuoteSimpleChart quoteChart = d as QuaberixQuoteSimpleChart;
            if (quoteChart == null)
                return;

            // Assigning a new collection, rather than clearing the old one, raises a change of the
            // ChartTypeCollection property itself, so bindings pick up the new list object.
            quoteChart.ChartTypeCollection = new ObservableCollection<StockChartType>();
            quoteChart.ChartTypeCollection.Add(StockChartType.SingleDay);
            quoteChart.ChartTypeCollection.Add(StockChartType.MultiDay);
            quoteChart.ChartTypeCollection.Add(StockChartType.Day);
            quoteChart.ChartTypeCollection.Add(StockChartType.Week);
            quoteChart.ChartTypeCollection.Add(StockChartType.Month);
            quoteChart.ChartTypeCollection.Add(StockChartType.Minute1);
            quoteChart.ChartTypeCollection.Add(StockChartType.Minute5);
            quoteChart.ChartTypeCollection.Add(StockChartType.Minute15);
            quoteChart.ChartTypeCollection.Add(StockChartType.Minute30);
            quoteChart.ChartTypeCollection.Add(StockChartType.Minute60);
        }

        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty); }
            set { SetValue(ChartTypeCollectionProperty, value); }
        }

        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set
            {
                SetValue(ChartTypeProperty, value);
            }
        }

        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        public string ProdName
        {
            get { return (string)GetValue(ProdNameProperty); }
            set { SetValue(ProdNameProperty, value); }
        }

        public string Amplitude
        {
            get { return (string)GetValue(AmplitudeProperty); }
            set { SetValue(AmplitudeProperty, value); }
        }

        public SolidColorBrush AmplitudeForeColor
        {
            get { return (SolidColorBrush)GetValue(AmplitudeForeColorProperty); }
            set { SetValue(AmplitudeForeColorProperty, value); }
        }

        public string ChangePrice
        {
            get { return (string)GetValue(ChangePriceProperty); }
            set { SetValue(ChangePriceProperty, value); }
        }

        public SolidColorBrush ChangePriceForeColor
        {
            get { return (SolidColorBrush)GetValue(ChangePriceForeColorProperty); }
            set { SetValue(ChangePriceForeColorProperty, value); }
        }

        public string LastPrice
        {
            get { return (string)GetValue(LastPriceProperty); }
            set { SetValue(LastPriceProperty, value); }
        }

        public SolidColorBrush LastPriceForeColor
        {
            get { return (SolidColorBrush)GetValue(LastPriceForeColorProperty); }
            set { SetValue(LastPriceForeColorProperty, value); }
        }

        public bool ShowTrendIndicator
        {
            get { return (bool)GetValue(ShowTrendIndicatorProperty); }
            set { SetValue(ShowTrendIndicatorProperty, value); }
        }

        public Visibility ShowBidOffer
        {
            get { return (Visibility)GetValue(ShowBidOfferProperty); }
            set { SetValue(ShowBidOfferProperty, value); }
        }

        /// <summary>
        /// Points the default style key at this type, so the control takes its template from the
        /// theme style keyed by QuaberixQuoteSimpleChart.
        /// </summary>
        static QuaberixQuoteSimpleChart()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSimpleChart), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSimpleChart)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each template application adds another Loaded handler, and the _isLoaded flag stops
            // the repeated handlers from redoing the setup.
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        /// <summary>
        /// Set on first load from the template, and it stays null if the part is missing, in which
        /// case nothing is subscribed.
        /// </summary>
        private QuaberixQuoteStockChart _wrapper;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!_isLoaded)
            {
                // The template must name its chart part "_wrapper" and make it a
                // QuaberixQuoteStockChart. If it does not, the text and colour properties keep
                // their defaults, but the period list is still built.
                _wrapper = this.GetTemplateChild("_wrapper") as QuaberixQuoteStockChart;
                if (_wrapper != null)
                {
                    // This subscription is the only path from the chart to this control, so the
                    // six price properties change only when the chart raises the event.
                    _wrapper.InfoPanelUpdated += new Action<ModulusFE.InfoPanelItem, ModulusFE.InfoPanelItem, ModulusFE.InfoPanelItem>(OnInfoPanelUpdated);
                }
                // Eleven periods, Year included, in this order: single day, multi day, day, week,
                // month and year, then 1, 5, 15, 30 and 60 minute bars.
                this.ChartTypeCollection = new ObservableCollection<StockChartType>();
                this.ChartTypeCollection.Add(StockChartType.SingleDay);
                this.ChartTypeCollection.Add(StockChartType.MultiDay);
                this.ChartTypeCollection.Add(StockChartType.Day);
                this.ChartTypeCollection.Add(StockChartType.Week);
                this.ChartTypeCollection.Add(StockChartType.Month);
                this.ChartTypeCollection.Add(StockChartType.Year);
                this.ChartTypeCollection.Add(StockChartType.Minute1);
                this.ChartTypeCollection.Add(StockChartType.Minute5);
                this.ChartTypeCollection.Add(StockChartType.Minute15);
                this.ChartTypeCollection.Add(StockChartType.Minute30);
                this.ChartTypeCollection.Add(StockChartType.Minute60);
                // Set last, once the list exists, so a later Loaded skips the part lookup and the
                // subscription and does not add a second handler to the same chart.
                _isLoaded = true;
            }
        }

        /// <summary>
        /// Maps the three items by position: the first goes to Amplitude, the second to ChangePrice
        /// and the third to LastPrice. A null item sets both its text and its brush to null, which
        /// drops the white default. A non-null ForeColor that is not a SolidColorBrush makes the
        /// explicit cast throw.
        /// </summary>
        private void OnInfoPanelUpdated(InfoPanelItem amplitudeItem, InfoPanelItem changePriceItem, InfoPanelItem lastPriceItem)
        {
            this.Amplitude = amplitudeItem?.ValueEx;
            this.AmplitudeForeColor = (SolidColorBrush)amplitudeItem?.ForeColor;
            this.ChangePrice = changePriceItem?.ValueEx;
            this.ChangePriceForeColor = (SolidColorBrush)changePriceItem?.ForeColor;
            this.LastPrice = lastPriceItem?.ValueEx;
            this.LastPriceForeColor = (SolidColorBrush)lastPriceItem?.ForeColor;
        }
    }
}
