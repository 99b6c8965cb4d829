/*
 * Exposes a chart series type picker as a WPF control. It holds the list of SeriesTypeEnum
 * choices, the currently chosen SeriesType, and brushes and an orientation for its template to
 * use. Each instance fills its own choice list in the constructor. When SeriesType changes, the
 * property-changed callback raises the bubbling SeriesTypeChanged routed event from the control so
 * that parent elements can react. Dispose empties the choice list.
 */
using ModulusFE;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using QUABERIX.Core;
using System.Collections.ObjectModel;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteSeriesTypeSelector : ComponentBase, IDisposable
    {
        /// <summary>
        /// Registered with a null default because the constructor supplies a list per instance; a
        /// collection given as a metadata default would be one object shared by every instance.
        /// </summary>
        public static DependencyProperty SeriesTypeCollectionProperty = DependencyProperty.Register(nameof(QuaberixQuoteSeriesTypeSelector.SeriesTypeCollection), typeof(ObservableCollection<SeriesTypeEnum>), typeof(QuaberixQuoteSeriesTypeSelector), new PropertyMetadata(null));
        /// <summary>
        /// Defaults to OHLCBar and sends each change through SeriesTypeChangedCallBack. WPF calls
        /// the callback only when the value actually differs, so an instance left at OHLCBar raises
        /// no event at start.
        /// </summary>
        public static readonly DependencyProperty SeriesTypeProperty = DependencyProperty.Register(nameof(QuaberixQuoteSeriesTypeSelector.SeriesType), typeof(SeriesTypeEnum), typeof(QuaberixQuoteSeriesTypeSelector), new PropertyMetadata(SeriesTypeEnum.OHLCBar, SeriesTypeChangedCallBack));
        /// <summary>
        /// This default and the SelectedBackground default use the same RGB 83,103,136 colour, so
        /// hover and selection look alike unless one of them is set.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register(nameof(QuaberixQuoteSeriesTypeSelector.MouseOverBackground), typeof(Brush), typeof(QuaberixQuoteSeriesTypeSelector), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(83, 103, 136))));
        public static readonly DependencyProperty SelectedBackgroundProperty = DependencyProperty.Register(nameof(QuaberixQuoteSeriesTypeSelector.SelectedBackground), typeof(Brush), typeof(QuaberixQuoteSeriesTypeSelector), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(83, 103, 136))));
        public static readonly DependencyProperty SelectedForegroundProperty = DependencyProperty.Register(nameof(QuaberixQuoteSeriesTypeSelector.SelectedForeground), typeof(Brush), typeof(QuaberixQuoteSeriesTypeSelector), new PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(nameof(QuaberixQuoteSeriesTypeSelector.Orientation), typeof(Orientation), typeof(QuaberixQuoteSeriesTypeSelector), new PropertyMetadata(Orientation.Horizontal));

        public ObservableCollection<SeriesTypeEnum> SeriesTypeCollection
        {
            get { return (ObservableCollection<SeriesTypeEnum>)GetValue(SeriesTypeCollectionProperty); }
            set { SetValue(SeriesTypeCollectionProperty, value); }
        }

        /// <summary>
        /// 获取或则设置图形类型
        /// </summary>
        public SeriesTypeEnum SeriesType
        {
            get { return (SeriesTypeEnum)GetValue(SeriesTypeProperty); }
            set { SetValue(SeriesTypeProperty, value); }
        }

        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        public Brush SelectedBackground
        {
            get { return (Brush)GetValue(SelectedBackgroundProperty); }
            set { SetValue(SelectedBackgroundProperty, value); }
        }

        public Brush SelectedForeground
        {
            get { return (Brush)GetValue(SelectedForegroundProperty); }
            set { SetValue(SelectedForegroundProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        //路途事件
        public static readonly RoutedEvent SeriesTypeChangedEvent = EventManager.RegisterRoutedEvent(nameof(QuaberixQuoteSeriesTypeSelector.SeriesTypeChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteSeriesTypeSelector));
        /// <summary>
        /// The event bubbles, so a parent element can handle SeriesTypeChanged without subscribing
        /// to this control directly; the accessors keep handlers in the element's routed-event
        /// handler store.
        /// </summary>
        public event RoutedEventHandler SeriesTypeChanged
        {
            add { this.AddHandler(SeriesTypeChangedEvent, value); }
            remove { this.RemoveHandler(SeriesTypeChangedEvent, value); }
        }
        /// <summary>
        /// Builds RoutedEventArgs carrying SeriesTypeChangedEvent with the control as Source, then
        /// raises it. The old and new values are not put in the args, so handlers read SeriesType
        /// from the source.
        /// </summary>
        private static void SeriesTypeChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as QuaberixQuoteSeriesTypeSelector;
            // Nothing is raised if the callback receives a DependencyObject of another type.
            if (control == null)
            {
                return;
            }
            RoutedEventArgs newargs = new RoutedEventArgs();
            newargs.RoutedEvent = QuaberixQuoteSeriesTypeSelector.SeriesTypeChangedEvent;
            newargs.Source = control;
            control.RaiseEvent(newargs);
        }

        /// <summary>
        /// Makes WPF look up a default style keyed on this type instead of the base class's, so the
        /// control's template comes from such a style.
        /// </summary>
        static QuaberixQuoteSeriesTypeSelector()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteSeriesTypeSelector), new FrameworkPropertyMetadata(typeof(QuaberixQuoteSeriesTypeSelector)));
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e)
        {
            base.OnComponentContentInitialized(e);
        }

        public QuaberixQuoteSeriesTypeSelector()
        {
            // Sets a local value on every new instance in the order OHLCBar, CandleBar, TimeShare,
            // CloseBar, which is the order a list bound to it shows.
            this.SeriesTypeCollection = new ObservableCollection<SeriesTypeEnum> 
            { 
                SeriesTypeEnum.OHLCBar,
                SeriesTypeEnum.CandleBar,
                SeriesTypeEnum.TimeShare,
                SeriesTypeEnum.CloseBar,
            };
        }

        public void Dispose()
        {
            // Null-conditional because SeriesTypeCollection can be set to null from outside.
            // ObservableCollection reports the clear as a reset, so bound lists empty too.
            this.SeriesTypeCollection?.Clear();
        }
    }
}
