/*
 * Code-behind for a chart legend that binds to itself. For each series the chart assigns, it
 * exposes a copy that carries a top margin. The margin places that series' entry by where its
 * TitleValue lies between MinValue and MaxValue, scaled by the control's Height. Only RealSeries
 * raises PropertyChanged, so the view refreshes when the Series setter publishes its rebuilt list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LiveCharts;
using LiveCharts.Wpf;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// CustomersLegend.xaml 的交互逻辑
    /// </summary>
    public partial class CustomersLegend : UserControl, IChartLegend, INotifyPropertyChanged
    {
        private List<SeriesViewModel> _series;
        private List<RealSeriesViewModel> _realSeries;

        /// <summary>
        /// Must hold an entry for every series title. MinValue, MaxValue and Height must also be
        /// set before Series is assigned, because the setter reads them all.
        /// </summary>
        public Dictionary<string, decimal> TitleValue { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        public double MaxValue { get; set; }
        public double MinValue { get; set; }

        public CustomersLegend()
        {
            InitializeComponent();
            DataContext = this;
        }

        public List<SeriesViewModel> Series
        {
            get { return _series; }
            set
            {
                _series = value;
                List<RealSeriesViewModel> tempList = new List<RealSeriesViewModel>();
                foreach (SeriesViewModel serviceViewModel in _series)
                {
                    RealSeriesViewModel realSeriesViewModel = new RealSeriesViewModel(serviceViewModel);
                    // A title missing from TitleValue throws KeyNotFoundException and stops the
                    // whole rebuild.
                    decimal number = TitleValue[serviceViewModel.Title];
                    // Example: MinValue 10, MaxValue 20, value 15 and Height 200 give (1 - 0.5) *
                    // 200 = 100. The maximum lands at 0 and the minimum at Height. When MinValue
                    // equals MaxValue the division is by zero, and the margin comes out
                    // non-finite.
                    realSeriesViewModel.Margin = new Thickness(0, ((1 - (((double)number - MinValue) / (MaxValue - MinValue))) * Height), 0, 0);
                    tempList.Add(realSeriesViewModel);
                }
                // Assigning a new list, rather than filling the old one, is what raises the change
                // notification.
                RealSeries = tempList;
            }
        }
        public List<RealSeriesViewModel> RealSeries
        {
            get { return _realSeries; }
            set
            {
                _realSeries = value;
                OnPropertyChanged("RealSeries");
            }
        }
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
