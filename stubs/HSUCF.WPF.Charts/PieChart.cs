// Stands in for the HSUCF host framework (HSUCF.WPF.Charts): pie chart drawn from its series.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using HSUCF.WPF.Charts.Defaults;

namespace HSUCF.WPF.Charts
{
    public partial class PieChart : FrameworkElement
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(
            nameof(Series), typeof(SeriesCollection), typeof(PieChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, (d, e) => ((PieChart)d).Watch(e.OldValue, e.NewValue)));

        public SeriesCollection Series
        {
            get { return (SeriesCollection)GetValue(SeriesProperty); }
            set { SetValue(SeriesProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            var series = Series?.ToList();
            if (series == null || series.Count == 0) return;
            double[] sums = series.Select(s => Sum(s.Values)).ToArray();
            double total = sums.Sum();
            double radius = Math.Min(ActualWidth, ActualHeight) / 2;
            if (total <= 0 || radius <= 0) return;
            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            double start = -90;
            for (int i = 0; i < series.Count; i++)
            {
                double sweep = sums[i] / total * 360;
                if (sweep <= 0) continue;
                PieSeries s = series[i];
                var pen = s.Stroke != null && s.StrokeThickness > 0 ? new Pen(s.Stroke, s.StrokeThickness) : null;
                if (sweep >= 359.999) dc.DrawEllipse(s.Fill ?? Brushes.Gray, pen, center, radius, radius);
                else dc.DrawGeometry(s.Fill ?? Brushes.Gray, pen, Slice(center, radius, start, sweep));
                if (s.DataLabels && s.LabelPoint != null)
                {
                    string label = s.LabelPoint(new ChartPoint(s.Values, sums[i], sums[i] / total));
                    var text = new FormattedText(label ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface("Microsoft YaHei"), 11, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                    Point at = OnCircle(center, radius * 0.6, start + sweep / 2);
                    dc.DrawText(text, new Point(at.X - text.Width / 2, at.Y - text.Height / 2));
                }
                start += sweep;
            }
        }

        private static double Sum(IList values)
        {
            if (values == null) return 0;
            return values.Cast<object>().Sum(v => v is ObservableValue o ? o.Value : v is IConvertible c ? c.ToDouble(CultureInfo.InvariantCulture) : 0);
        }

        private static Geometry Slice(Point center, double radius, double start, double sweep)
        {
            var figure = new PathFigure { StartPoint = center, IsClosed = true };
            figure.Segments.Add(new LineSegment(OnCircle(center, radius, start), true));
            figure.Segments.Add(new ArcSegment(OnCircle(center, radius, start + sweep), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true));
            return new PathGeometry(new[] { figure });
        }

        private static Point OnCircle(Point center, double radius, double degrees)
        {
            double rad = degrees * Math.PI / 180;
            return new Point(center.X + radius * Math.Cos(rad), center.Y + radius * Math.Sin(rad));
        }

        private void Watch(object oldSeries, object newSeries)
        {
            if (oldSeries is SeriesCollection oldCollection) oldCollection.CollectionChanged -= OnSeriesChanged;
            if (newSeries is SeriesCollection newCollection)
            {
                newCollection.CollectionChanged += OnSeriesChanged;
                foreach (PieSeries s in newCollection) WatchSeries(s);
            }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (PieSeries s in e.NewItems?.OfType<PieSeries>() ?? Enumerable.Empty<PieSeries>()) WatchSeries(s);
            InvalidateVisual();
        }

        private void WatchSeries(PieSeries series)
        {
            series.PropertyChanged += (s, e) => { WatchValues(series.Values); InvalidateVisual(); };
            WatchValues(series.Values);
        }

        private void WatchValues(IList values)
        {
            if (values is INotifyCollectionChanged collection)
            {
                collection.CollectionChanged -= OnValuesChanged;
                collection.CollectionChanged += OnValuesChanged;
            }
            foreach (INotifyPropertyChanged value in values?.OfType<INotifyPropertyChanged>() ?? Enumerable.Empty<INotifyPropertyChanged>())
            {
                value.PropertyChanged -= OnValueChanged;
                value.PropertyChanged += OnValueChanged;
            }
        }

        private void OnValuesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            WatchValues(sender as IList);
            InvalidateVisual();
        }

        private void OnValueChanged(object sender, PropertyChangedEventArgs e) => Dispatcher.BeginInvoke(new Action(InvalidateVisual));
    }
}
