/*
 * Provides a templated selector for the volume indicator, plus a converter that turns a
 * VolIndicator into its caption text. The control keeps its state in dependency properties: the
 * offered indicators, the current one, hover and selection brushes, and orientation. Setting
 * VolIndicator, from code or a binding, raises the bubbling VolIndicatorChanged routed event,
 * which is how ancestors learn of a new choice.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Controls;
using QUABERIX.Core;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QUABERIX.Component.Quote {
    /// <summary>
    /// Maps values to Chinese captions: Amount and Balance share the turnover-amount label in units
    /// of ten thousand, and TurnoverRatio gets the turnover-rate label.
    /// </summary>
    public class VolIndicatorConverter : System.Windows.Data.IValueConverter {

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // The exact-type test turns null, other enums and strings into null instead of failing
            // at the cast; an undefined numeric VolIndicator reaches the default branch and also
            // yields null.
            if (value == null || value.GetType() != typeof(VolIndicator)) { return null; }
            switch ((VolIndicator)value) {
                case VolIndicator.Amount:
                    return "成交额(万)";
                case VolIndicator.Balance:
                    return "成交额(万)";
                case VolIndicator.TurnoverRatio:
                    return "换手率";
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            return Convert(value, targetType, parameter, culture);
        }

    }

    public class QuaberixQuoteVolIndicatorSelector : QUABERIX.Core.ComponentBase {

        /// <summary>
        /// The metadata default is null and the constructor gives each instance its own collection,
        /// because a collection in the metadata default would be one object shared by every
        /// selector.
        /// </summary>
        public static DependencyProperty VolIndicatorCollectionProperty = DependencyProperty.Register("VolIndicatorCollection", typeof(ObservableCollection<VolIndicator>), typeof(QuaberixQuoteVolIndicatorSelector), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to Amount, so the callback and event fire only once a different indicator is
        /// set; assigning the current value again raises nothing.
        /// </summary>
        public static readonly DependencyProperty VolIndicatorProperty = DependencyProperty.Register("VolIndicator", typeof(VolIndicator), typeof(QuaberixQuoteVolIndicatorSelector), new PropertyMetadata(VolIndicator.Amount, VolIndicator_ValueChanged));

        /// <summary>
        /// Hover and selected backgrounds both default to RGB 83,103,136; each default brush is one
        /// instance shared by all selectors that don't set their own.
        /// </summary>
        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground", typeof(Brush), typeof(QuaberixQuoteVolIndicatorSelector), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(83, 103, 136))));

        public static readonly DependencyProperty SelectedBackgroundProperty = DependencyProperty.Register("SelectedBackground", typeof(Brush), typeof(QuaberixQuoteVolIndicatorSelector), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(83, 103, 136))));

        public static readonly DependencyProperty SelectedForegroundProperty = DependencyProperty.Register("SelectedForeground", typeof(Brush), typeof(QuaberixQuoteVolIndicatorSelector), new PropertyMetadata(new SolidColorBrush(Colors.White)));

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(QuaberixQuoteVolIndicatorSelector), new PropertyMetadata(Orientation.Horizontal));

        public ObservableCollection<VolIndicator> VolIndicatorCollection {
            get { return this.GetValue(VolIndicatorCollectionProperty) as ObservableCollection<VolIndicator>; }
            set { this.SetValue(VolIndicatorCollectionProperty, value); }
        }

        public VolIndicator VolIndicator {
            get { return (VolIndicator)this.GetValue(VolIndicatorProperty); }
            set { this.SetValue(VolIndicatorProperty, value); }
        }

        public Brush MouseOverBackground {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        public Brush SelectedBackground {
            get { return (Brush)GetValue(SelectedBackgroundProperty); }
            set { SetValue(SelectedBackgroundProperty, value); }
        }

        public Brush SelectedForeground {
            get { return (Brush)GetValue(SelectedForegroundProperty); }
            set { SetValue(SelectedForegroundProperty, value); }
        }

        public Orientation Orientation {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Bubbles, so a container can handle it for any selector beneath it without subscribing to
        /// each one.
        /// </summary>
        public static readonly RoutedEvent VolIndicatorChangedEvent = EventManager.RegisterRoutedEvent("VolIndicatorChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(QuaberixQuoteVolIndicatorSelector));

        public event RoutedEventHandler VolIndicatorChanged {
            add { base.AddHandler(VolIndicatorChangedEvent, value); }
            remove { base.RemoveHandler(VolIndicatorChangedEvent, value); }
        }

        /// <summary>
        /// Makes WPF look up this control's appearance in the default style keyed by its own type.
        /// </summary>
        static QuaberixQuoteVolIndicatorSelector() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteVolIndicatorSelector), new FrameworkPropertyMetadata(typeof(QuaberixQuoteVolIndicatorSelector)));
        }

        protected override void OnComponentContentInitialized(RoutedEventArgs e) {
            base.OnComponentContentInitialized(e);
        }

        public QuaberixQuoteVolIndicatorSelector() {
            this.VolIndicatorCollection = new ObservableCollection<VolIndicator>();
        }

        /// <summary>
        /// The plain RoutedEventArgs carries no old or new value; handlers read VolIndicator from
        /// the source control, which already holds the new value when this callback runs.
        /// </summary>
        private static void VolIndicator_ValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            var control = o as QuaberixQuoteVolIndicatorSelector;
            if (control == null)
                return;
            var args = new RoutedEventArgs();
            args.RoutedEvent = VolIndicatorChangedEvent;
            args.Source = control;
            control.RaiseEvent(args);

        }

    }
}
