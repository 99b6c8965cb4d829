/*
 * Code-behind for a user control that exposes one bindable brush, ValueBrush, for its XAML markup
 * to use; the constructor only loads that markup.
 */
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// HeatingChart.xaml 的交互逻辑
    /// </summary>
    public partial class HeatingChart : UserControl
    {
        public static readonly DependencyProperty ValueBrushProperty =
            DependencyProperty.Register("ValueBrush",
            typeof(SolidColorBrush),
            typeof(HeatingChart),
            new PropertyMetadata(new SolidColorBrush(Colors.Yellow)));

        public SolidColorBrush ValueBrush
        {
            get { return (SolidColorBrush)GetValue(ValueBrushProperty); }
            set { SetValue(ValueBrushProperty, value); }
        }

        public HeatingChart()
        {
            InitializeComponent();
        }
    }
}
