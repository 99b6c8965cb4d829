// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's date picker.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace HSUCF.WPF.Controls
{
    public partial class HsDatePicker : DatePicker
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(DateTime?), typeof(HsDatePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((HsDatePicker)d).RaiseEvent(new RoutedEventArgs(ValueChangedEvent, d))));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(ValueChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HsDatePicker));

        public HsDatePicker()
        {
            SetBinding(SelectedDateProperty, new Binding(nameof(Value)) { Source = this, Mode = BindingMode.TwoWay });
        }

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedEventHandler ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
    }
}
