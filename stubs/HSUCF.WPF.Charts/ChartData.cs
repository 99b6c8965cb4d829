// Stands in for the HSUCF host framework (HSUCF.WPF.Charts): series, values and points of a chart.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

namespace HSUCF.WPF.Charts
{
    /// <summary>Values of one series; a change redraws the chart.</summary>
    public partial class ChartValues<T> : ObservableCollection<T>
    {
    }

    /// <summary>The series a chart draws.</summary>
    public partial class SeriesCollection : ObservableCollection<PieSeries>
    {
    }

    /// <summary>One slice group of a pie chart: its values are summed into one slice.</summary>
    public partial class PieSeries : INotifyPropertyChanged
    {
        private IList _values;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; set; }

        public IList Values
        {
            get { return _values; }
            set
            {
                _values = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Values)));
            }
        }

        /// <summary>true: the slice carries a label made by LabelPoint.</summary>
        public bool DataLabels { get; set; }

        public Func<ChartPoint, string> LabelPoint { get; set; }

        public Brush Fill { get; set; }

        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }
    }

    /// <summary>A drawn value and its share of the whole chart.</summary>
    public partial class ChartPoint
    {
        public ChartPoint(object instance, double value, double participation)
        {
            Instance = instance;
            Y = value;
            Participation = participation;
        }

        public object Instance { get; }

        public double Y { get; }

        /// <summary>Share of the total, from 0 to 1.</summary>
        public double Participation { get; }
    }
}
