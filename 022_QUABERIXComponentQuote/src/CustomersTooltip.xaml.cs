/*
 * A custom LiveCharts tooltip whose XAML binds to the control itself. The chart assigns Data, and
 * the setter raises PropertyChanged so the bound view redraws with the hovered points.
 */
using LiveCharts;
using LiveCharts.Wpf;
using System.ComponentModel;
using System.Windows.Controls;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Interaction logic for CustomersTooltip.xaml
    /// </summary>
    public partial class CustomersTooltip : UserControl, IChartTooltip, INotifyPropertyChanged
    {
        private TooltipData _data;

        public event PropertyChangedEventHandler PropertyChanged;

        public TooltipData Data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged("Data"); }
        }

        public System.Windows.Media.SolidColorBrush UpColumnColor;
        public System.Windows.Media.SolidColorBrush DownColumnColor;
        public TooltipSelectionMode? SelectionMode { get; set; }
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public CustomersTooltip()
        {
            InitializeComponent();
            // Using itself as DataContext lets the XAML bind straight to Data without an outside
            // view model.
            this.DataContext = this;
        }
    }
}
