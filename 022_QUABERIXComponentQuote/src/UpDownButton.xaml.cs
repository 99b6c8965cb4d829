/*
 * Presents a pair of up and down buttons as one WPF control whose look and enabled state come from
 * dependency properties, so they can be bound or styled from outside. Five brush properties, each
 * defaulting to black, and two enable flags, each defaulting to true, live in the dependency
 * property system and are read back through thin CLR wrappers. The private click handlers turn
 * inner button clicks into the control's own bubbling UpClicked and DownClicked routed events, so
 * parents subscribe to those rather than to the inner buttons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    ///     UpDownButton.xaml 的交互逻辑
    /// </summary>
    public partial class UpDownButton : UserControl
    {
        /// <summary>
        /// Typed as SolidColorBrush, so the property system rejects any other brush kind, such as a
        /// gradient brush, with an exception on set.
        /// </summary>
        public static readonly DependencyProperty UpDownButtonBackgroundProperty = DependencyProperty.Register("UpDownButtonBackground", typeof(SolidColorBrush), typeof(UpDownButton), new PropertyMetadata(System.Windows.Media.Brushes.Black));

        public static readonly DependencyProperty UpDownIconBrushProperty = DependencyProperty.Register("UpDownIconBrush", typeof(SolidColorBrush), typeof(UpDownButton), new PropertyMetadata(System.Windows.Media.Brushes.Black));

        public static readonly DependencyProperty UpDownIconMouseOverBrushProperty = DependencyProperty.Register("UpDownIconMouseOverBrush", typeof(SolidColorBrush), typeof(UpDownButton), new PropertyMetadata(System.Windows.Media.Brushes.Black));

        public static readonly DependencyProperty UpDownIconPressedBrushProperty = DependencyProperty.Register("UpDownIconPressedBrush", typeof(SolidColorBrush), typeof(UpDownButton), new PropertyMetadata(System.Windows.Media.Brushes.Black));

        public static readonly DependencyProperty UpDownIconDisabledBrushProperty = DependencyProperty.Register("UpDownIconDisabledBrush", typeof(SolidColorBrush), typeof(UpDownButton), new PropertyMetadata(System.Windows.Media.Brushes.Black));

        /// <summary>
        /// Each direction has its own flag, so one end of a range can be disabled while the other
        /// stays usable.
        /// </summary>
        public static readonly DependencyProperty UpIsEnabledProperty = DependencyProperty.Register("UpIsEnabled", typeof(bool), typeof(UpDownButton), new PropertyMetadata(true));

        public static readonly DependencyProperty DownIsEnabledProperty = DependencyProperty.Register("DownIsEnabled", typeof(bool), typeof(UpDownButton), new PropertyMetadata(true));

        /// <summary>
        /// Bubbling lets one handler on an ancestor element catch clicks from many of these
        /// controls.
        /// </summary>
        public static readonly RoutedEvent UpClickedEvent = EventManager.RegisterRoutedEvent("UpClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpDownButton));

        public static readonly RoutedEvent DownClickedEvent = EventManager.RegisterRoutedEvent("DownClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UpDownButton));

        public UpDownButton()
        {
            InitializeComponent();
        }

        public SolidColorBrush UpDownButtonBackground
        {
            get { return (SolidColorBrush)GetValue(UpDownButtonBackgroundProperty); }
            set { SetValue(UpDownButtonBackgroundProperty, value); }
        }


        public SolidColorBrush UpDownIconBrush
        {
            get { return (SolidColorBrush)GetValue(UpDownIconBrushProperty); }
            set { SetValue(UpDownIconBrushProperty, value); }
        }

        public SolidColorBrush UpDownIconMouseOverBrush
        {
            get { return (SolidColorBrush)GetValue(UpDownIconMouseOverBrushProperty); }
            set { SetValue(UpDownIconMouseOverBrushProperty, value); }
        }

        public SolidColorBrush UpDownIconPressedBrush
        {
            get { return (SolidColorBrush)GetValue(UpDownIconPressedBrushProperty); }
            set { SetValue(UpDownIconPressedBrushProperty, value); }
        }

        public SolidColorBrush UpDownIconDisabledBrush
        {
            get { return (SolidColorBrush)GetValue(UpDownIconDisabledBrushProperty); }
            set { SetValue(UpDownIconDisabledBrushProperty, value); }
        }


        public bool UpIsEnabled
        {
            get { return (bool)GetValue(UpIsEnabledProperty); }
            set { SetValue(UpIsEnabledProperty, value); }
        }

        public bool DownIsEnabled
        {
            get { return (bool)GetValue(DownIsEnabledProperty); }
            set { SetValue(DownIsEnabledProperty, value); }
        }

        /// <summary>
        /// Add and remove go through the routed event store rather than a delegate field, which is
        /// what lets the event bubble and be handled by ancestors.
        /// </summary>
        public event RoutedEventHandler UpClicked
        {
            add { AddHandler(UpClickedEvent, value); }
            remove { RemoveHandler(UpClickedEvent, value); }
        }

        /// <summary>
        /// Raises fresh args rather than passing e on, so the event's source becomes this control
        /// and the inner click's Handled state is not carried over.
        /// </summary>
        private void UpBtn_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(UpClickedEvent));
        }

        public event RoutedEventHandler DownClicked
        {
            add { AddHandler(DownClickedEvent, value); }
            remove { RemoveHandler(DownClickedEvent, value); }
        }

        /// <summary>
        /// Mirrors UpBtn_Click for the down direction.
        /// </summary>
        private void DownBtn_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(DownClickedEvent));
        }
    }
}
