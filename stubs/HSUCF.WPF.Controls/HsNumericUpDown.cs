// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): numeric entry with up/down buttons.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace HSUCF.WPF.Controls
{
    public enum HideUpDownButtons
    {
        None,
        Both,
        Always,
        All
    }

    public delegate void NumericUpDownChangedRoutedEventHandler(object sender, NumericUpDownChangedRoutedEventArgs args);

    public partial class NumericUpDownChangedRoutedEventArgs : RoutedEventArgs
    {
        public NumericUpDownChangedRoutedEventArgs(RoutedEvent routedEvent, decimal interval) : base(routedEvent)
        {
            Interval = interval;
        }

        public decimal Interval { get; }
    }

    public partial class HsNumericUpDown : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(decimal?), typeof(HsNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinimumProperty = Register<decimal>(nameof(Minimum), decimal.MinValue);
        public static readonly DependencyProperty MaximumProperty = Register<decimal>(nameof(Maximum), decimal.MaxValue);
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            nameof(MinValue), typeof(decimal), typeof(HsNumericUpDown),
            new PropertyMetadata(decimal.MinValue, (d, e) => ((HsNumericUpDown)d).Minimum = (decimal)e.NewValue));
        public static readonly DependencyProperty IntervalProperty = Register<decimal>(nameof(Interval), 1m);
        public static readonly DependencyProperty DisplayIntervalProperty = Register<bool>(nameof(DisplayInterval), false);
        public static readonly DependencyProperty StringFormatProperty = DependencyProperty.Register(
            nameof(StringFormat), typeof(string), typeof(HsNumericUpDown), new PropertyMetadata(null, (d, e) => ((HsNumericUpDown)d).ShowValue()));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            nameof(IsReadOnly), typeof(bool), typeof(HsNumericUpDown), new PropertyMetadata(false, (d, e) => ((HsNumericUpDown)d).UpdateParts()));
        public static readonly DependencyProperty HideUpDownButtonsProperty = DependencyProperty.Register(
            nameof(HideUpDownButtons), typeof(HideUpDownButtons), typeof(HsNumericUpDown),
            new PropertyMetadata(HideUpDownButtons.None, (d, e) => ((HsNumericUpDown)d).UpdateParts()));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<decimal?>), typeof(HsNumericUpDown));
        public static readonly RoutedEvent ValueIncrementedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueIncremented), RoutingStrategy.Bubble, typeof(NumericUpDownChangedRoutedEventHandler), typeof(HsNumericUpDown));
        public static readonly RoutedEvent ValueDecrementedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueDecremented), RoutingStrategy.Bubble, typeof(NumericUpDownChangedRoutedEventHandler), typeof(HsNumericUpDown));

        private static DependencyProperty Register<T>(string name, T defaultValue) =>
            DependencyProperty.Register(name, typeof(T), typeof(HsNumericUpDown), new PropertyMetadata(defaultValue));

        private readonly TextBox _text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private readonly RepeatButton _up = new RepeatButton { Content = "▲", FontSize = 6, Padding = new Thickness(2, 0, 2, 0) };
        private readonly RepeatButton _down = new RepeatButton { Content = "▼", FontSize = 6, Padding = new Thickness(2, 0, 2, 0) };

        public HsNumericUpDown()
        {
            var buttons = new UniformGrid { Rows = 2, Columns = 1 };
            buttons.Children.Add(_up);
            buttons.Children.Add(_down);
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Right);
            panel.Children.Add(buttons);
            panel.Children.Add(_text);
            Content = panel;
            _up.Click += (s, e) => Step(true);
            _down.Click += (s, e) => Step(false);
            _text.LostFocus += (s, e) => ParseText();
            _text.KeyDown += (s, e) => { if (e.Key == Key.Enter) ParseText(); };
            _text.PreviewKeyDown += (s, e) =>
            {
                if (IsReadOnly) return;
                if (e.Key == Key.Up) { Step(true); e.Handled = true; }
                else if (e.Key == Key.Down) { Step(false); e.Handled = true; }
            };
        }

        public decimal? Value { get { return (decimal?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        public decimal Minimum { get { return (decimal)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }

        public decimal Maximum { get { return (decimal)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }

        /// <summary>Older name of Minimum.</summary>
        public decimal MinValue { get { return (decimal)GetValue(MinValueProperty); } set { SetValue(MinValueProperty, value); } }

        /// <summary>Step of the up/down buttons and arrow keys.</summary>
        public decimal Interval { get { return (decimal)GetValue(IntervalProperty); } set { SetValue(IntervalProperty, value); } }

        public bool DisplayInterval { get { return (bool)GetValue(DisplayIntervalProperty); } set { SetValue(DisplayIntervalProperty, value); } }

        public string StringFormat { get { return (string)GetValue(StringFormatProperty); } set { SetValue(StringFormatProperty, value); } }

        public bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }

        public HideUpDownButtons HideUpDownButtons
        {
            get { return (HideUpDownButtons)GetValue(HideUpDownButtonsProperty); }
            set { SetValue(HideUpDownButtonsProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<decimal?> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public event NumericUpDownChangedRoutedEventHandler ValueIncremented
        {
            add { AddHandler(ValueIncrementedEvent, value); }
            remove { RemoveHandler(ValueIncrementedEvent, value); }
        }

        public event NumericUpDownChangedRoutedEventHandler ValueDecremented
        {
            add { AddHandler(ValueDecrementedEvent, value); }
            remove { RemoveHandler(ValueDecrementedEvent, value); }
        }

        /// <summary>Selects the whole text of the entry box.</summary>
        public void SelectAll()
        {
            _text.SelectAll();
        }

        /// <summary>Takes the typed text and runs the validation rules of the Value binding now.</summary>
        public void StartValidation()
        {
            ParseText();
            GetBindingExpression(ValueProperty)?.UpdateSource();
        }

        private void Step(bool up)
        {
            if (IsReadOnly) return;
            var args = new NumericUpDownChangedRoutedEventArgs(up ? ValueIncrementedEvent : ValueDecrementedEvent, Interval);
            RaiseEvent(args);
            if (args.Handled) return;
            decimal current = Value ?? (Minimum > decimal.MinValue ? Minimum : 0m);
            Value = up ? current + Interval : current - Interval;
        }

        private void ParseText()
        {
            decimal parsed;
            if (string.IsNullOrWhiteSpace(_text.Text)) Value = null;
            else if (decimal.TryParse(_text.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out parsed)) Value = parsed;
            ShowValue();
        }

        private void ShowValue()
        {
            _text.Text = Value.HasValue
                ? (string.IsNullOrEmpty(StringFormat) ? Value.Value.ToString(CultureInfo.CurrentCulture) : Value.Value.ToString(StringFormat, CultureInfo.CurrentCulture))
                : string.Empty;
        }

        private void UpdateParts()
        {
            _text.IsReadOnly = IsReadOnly;
            Visibility buttons = HideUpDownButtons == HideUpDownButtons.None ? Visibility.Visible : Visibility.Collapsed;
            _up.Visibility = buttons;
            _down.Visibility = buttons;
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var box = (HsNumericUpDown)d;
            var v = (decimal?)value;
            if (!v.HasValue) return null;
            return Math.Min(box.Maximum, Math.Max(box.Minimum, v.Value));
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (HsNumericUpDown)d;
            box.ShowValue();
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<decimal?>((decimal?)e.OldValue, (decimal?)e.NewValue, ValueChangedEvent));
        }
    }
}
