/*
 * Runs a chart-type menu whose template holds a list box named LstMenu, with ChartType bound
 * two-way and each change mapped onto the menu. Setting any type other than MultiDay raises the
 * bubbling ChartTypeChanged event. If that type is in ChartTypeCollection, the control also marks
 * the menu item at the same position and remembers the type. Switching to MultiDay instead
 * restores the remembered type as the list's selected value. The list box reference and the
 * nine-entry multi-day submenu are set up only once the control has loaded, after its template is
 * applied.
 */
using QUABERIX.Adapter.Quote;
using QUABERIX.Core;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// K线类型选择器
    /// </summary>
    public class QuaberixQuoteChartTypeSelector : ComponentBase
    {
        /// <summary>
        /// Found by name in the Loaded handler, so it stays null until the control has loaded; the
        /// MultiDay branch of OnChartTypeChanged checks for that.
        /// </summary>
        ListBox lstMenu;

        /// <summary>
        /// The last type matched in ChartTypeCollection, stored so that switching to MultiDay can
        /// put it back as the list selection.
        /// </summary>
        public StockChartType _lastSelectValue;
        #region 属性

        /// <summary>
        /// 多日菜单
        /// </summary>
        public ObservableCollection<StockChartType> MultiDayMenuCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(MultiDayMenuCollectionProperty); }
            set { SetValue(MultiDayMenuCollectionProperty, value); }
        }
        /// <summary>
        /// 多日菜单
        /// </summary>
        public static DependencyProperty MultiDayMenuCollectionProperty = DependencyProperty.Register("MultiDayMenuCollection", typeof(ObservableCollection<StockChartType>), typeof(QuaberixQuoteChartTypeSelector), new PropertyMetadata(null));

        /// <summary>
        /// K线类型集合
        /// </summary>
        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty); }
            set { SetValue(ChartTypeCollectionProperty, value); }
        }
        /// <summary>
        /// K线类型集合
        /// </summary>
        public static DependencyProperty ChartTypeCollectionProperty = DependencyProperty.Register("ChartTypeCollection", typeof(ObservableCollection<StockChartType>), typeof(QuaberixQuoteChartTypeSelector), new PropertyMetadata(null));

        /// <summary>
        /// K线类型
        /// </summary>
        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        /// <summary>
        /// K线类型
        /// </summary>
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register("ChartType", typeof(StockChartType), typeof(QuaberixQuoteChartTypeSelector), new FrameworkPropertyMetadata(StockChartType.SingleDay, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnChartTypeChanged)));

        /// <summary>
        /// Does nothing while the control or its ChartTypeCollection is missing, so no event is
        /// raised before the collection exists.
        /// </summary>
        private static void OnChartTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            QuaberixQuoteChartTypeSelector crl = d as QuaberixQuoteChartTypeSelector;
            if (null == crl)
            {
                return;
            }

            if (null == crl.ChartTypeCollection)
            {
                return;
            }
            var item = (StockChartType)e.NewValue;
            // MultiDay raises no event here; it only moves the list selection back to the last
            // single type.
            if(item == StockChartType.MultiDay)
            {
                if (null != crl.lstMenu) crl.lstMenu.SelectedValue = crl._lastSelectValue;
            }
            else
            {
                // The event is raised before the collection check, so handlers run even when the
                // new type is not listed.
                var event2 = new RoutedEventArgs();
                event2.RoutedEvent = QuaberixQuoteChartTypeSelector.ChartTypeChangedEvent;
                event2.Source = crl;
                crl.RaiseEvent(event2);
                if (crl.ChartTypeCollection.Contains(item))
                {
                    // Maps the type to a menu control by position, e.g. with a collection of
                    // SingleDay, MultiDay, Day5 and a new value of Day5, index 2 selects the third
                    // menu control found under the list.
                    var menuList = VisualTreeOper.GetChildObjects<QuaberixQuoteChartTypeSelectorMenu>(crl.lstMenu, "");
                    var index = crl.ChartTypeCollection.IndexOf(item);
                    menuList[index].SetSelected();
                    // Recorded only after the menu item is marked, so types missing from the
                    // collection never become the remembered value.
                    crl._lastSelectValue = item;
                }
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 折线类型发生改变
        /// </summary>
        public event RoutedEventHandler ChartTypeChanged
        {
            // Handlers are stored on the routed event, so they also fire when the event bubbles up
            // from this control.
            add
            {
                base.AddHandler(QuaberixQuoteChartTypeSelector.ChartTypeChangedEvent, value);
            }
            remove
            {
                base.RemoveHandler(QuaberixQuoteChartTypeSelector.ChartTypeChangedEvent, value);
            }
        }
        /// <summary>
        /// 折线类型发生改变
        /// </summary>
        public static readonly RoutedEvent ChartTypeChangedEvent = EventManager.RegisterRoutedEvent("ChartTypeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteChartTypeSelector));
        #endregion
        #region 外观属性
        /// <summary>
        /// 鼠标覆盖时背景色
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground", typeof(Brush), typeof(QuaberixQuoteChartTypeSelector), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x53, 0x67, 0x88))));
        /// <summary>
        /// 鼠标覆盖时背景色
        /// </summary>
        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        /// <summary>
        /// 选择后画笔色
        /// </summary>
        public static readonly DependencyProperty SelectedBackgroundProperty = DependencyProperty.Register("SelectedBackground", typeof(Brush), typeof(QuaberixQuoteChartTypeSelector), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(0x53, 0x67, 0x88))));
        /// <summary>
        /// 选择后画笔色
        /// </summary>
        public Brush SelectedBackground
        {
            get { return (Brush)GetValue(SelectedBackgroundProperty); }
            set { SetValue(SelectedBackgroundProperty, value); }
        }

        /// <summary>
        /// 选择后前景色
        /// </summary>
        public static readonly DependencyProperty SelectedForegroundProperty = DependencyProperty.Register("SelectedForeground", typeof(Brush), typeof(QuaberixQuoteChartTypeSelector), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        /// <summary>
        /// 选择后前景色
        /// </summary>
        public Brush SelectedForeground
        {
            get { return (Brush)GetValue(SelectedForegroundProperty); }
            set { SetValue(SelectedForegroundProperty, value); }
        }
        /// <summary>
        /// 菜单方向
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(QuaberixQuoteChartTypeSelector), new PropertyMetadata(Orientation.Vertical));
        /// <summary>
        /// 菜单方向
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        #endregion
        #region 构造
        /// <summary>
        /// Points the default style key at this type, so WPF looks up the theme style keyed by
        /// QuaberixQuoteChartTypeSelector.
        /// </summary>
        static QuaberixQuoteChartTypeSelector()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteChartTypeSelector), new FrameworkPropertyMetadata(typeof(QuaberixQuoteChartTypeSelector)));
        }

        public QuaberixQuoteChartTypeSelector()
        {
            ChartTypeCollection = new ObservableCollection<StockChartType>();
        }
        #endregion

        /// <summary>
        /// LstMenu exists only once the template is applied, so the lookup is deferred to Loaded.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Loaded += QuaberixQuoteChartTypeSelector_Loaded;
        }

        /// <summary>
        /// Rebuilds the multi-day submenu as a new collection on each run, so any earlier
        /// collection bound from outside is replaced.
        /// </summary>
        private void QuaberixQuoteChartTypeSelector_Loaded(object sender, RoutedEventArgs e)
        {
            lstMenu = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "LstMenu");
            MultiDayMenuCollection = new ObservableCollection<StockChartType>();
            MultiDayMenuCollection.Add(StockChartType.Day2);
            MultiDayMenuCollection.Add(StockChartType.Day3);
            MultiDayMenuCollection.Add(StockChartType.Day4);
            MultiDayMenuCollection.Add(StockChartType.Day5);
            MultiDayMenuCollection.Add(StockChartType.Day6);
            MultiDayMenuCollection.Add(StockChartType.Day7);
            MultiDayMenuCollection.Add(StockChartType.Day8);
            MultiDayMenuCollection.Add(StockChartType.Day9);
            MultiDayMenuCollection.Add(StockChartType.Day10);
        }
    }
}
