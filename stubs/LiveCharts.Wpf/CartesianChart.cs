// Stands in for the LiveCharts chart library (LiveCharts.Wpf.CartesianChart): draws column and row series
// with their axis labels and separators, hosts visual elements and reports the point under the mouse.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using LiveCharts.Charts;
using LiveCharts.Definitions.Charts;

namespace LiveCharts
{
    public delegate void DataHoverHandler(object sender, ChartPoint chartPoint);
}

namespace LiveCharts.Wpf
{
    public class CartesianChart : UserControl, IChartView
    {
        public static readonly DependencyProperty SeriesProperty =
            DependencyProperty.Register("Series", typeof(SeriesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionChanged));
        public static readonly DependencyProperty AxisXProperty =
            DependencyProperty.Register("AxisX", typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionChanged));
        public static readonly DependencyProperty AxisYProperty =
            DependencyProperty.Register("AxisY", typeof(AxesCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionChanged));
        public static readonly DependencyProperty VisualElementsProperty =
            DependencyProperty.Register("VisualElements", typeof(VisualElementsCollection), typeof(CartesianChart), new PropertyMetadata(null, OnCollectionChanged));

        private const double AxisLabelWidth = 40;
        private const double AxisLabelHeight = 18;
        private readonly Canvas _canvas = new Canvas { ClipToBounds = true };
        private readonly Canvas _drawMargin = new Canvas();
        private readonly List<UIElement> _drawn = new List<UIElement>();

        public CartesianChart()
        {
            Model = new ChartCore(this);
            _canvas.Children.Add(_drawMargin);
            Content = _canvas;
            Series = new SeriesCollection();
            AxisX = new AxesCollection();
            AxisY = new AxesCollection();
            VisualElements = new VisualElementsCollection();
            Loaded += (s, e) => { Model.AreComponentsLoaded = true; Redraw(); };
            SizeChanged += (s, e) => Redraw();
        }

        public event DataHoverHandler DataHover;

        public ChartCore Model { get; }

        public SeriesCollection Series { get => (SeriesCollection)GetValue(SeriesProperty); set => SetValue(SeriesProperty, value); }

        public AxesCollection AxisX { get => (AxesCollection)GetValue(AxisXProperty); set => SetValue(AxisXProperty, value); }

        public AxesCollection AxisY { get => (AxesCollection)GetValue(AxisYProperty); set => SetValue(AxisYProperty, value); }

        public VisualElementsCollection VisualElements { get => (VisualElementsCollection)GetValue(VisualElementsProperty); set => SetValue(VisualElementsProperty, value); }

        public void AddToDrawMargin(UIElement element)
        {
            if (!_drawMargin.Children.Contains(element)) _drawMargin.Children.Add(element);
        }

        public void RemoveFromDrawMargin(UIElement element)
        {
            _drawMargin.Children.Remove(element);
        }

        internal string FormatValue(Series series, ChartPoint point)
        {
            Axis axis = series is RowSeries ? AxisX?.FirstOrDefault() : AxisY?.FirstOrDefault();
            double value = series is RowSeries ? point.X : point.Y;
            return axis != null ? axis.Format(value) : value.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>Lays out the plot area, then draws separators, bars, labels and the visual elements.</summary>
        public void Redraw()
        {
            foreach (UIElement element in _drawn)
            {
                _canvas.Children.Remove(element);
                _drawMargin.Children.Remove(element);
            }
            _drawn.Clear();
            if (ActualWidth <= 0 || ActualHeight <= 0) return;

            var series = (Series ?? new SeriesCollection()).OfType<Series>().ToList();
            foreach (Series s in series) s.Chart = this;
            bool rows = series.Any(s => s is RowSeries);
            Axis valueAxis = rows ? AxisX?.FirstOrDefault() : AxisY?.FirstOrDefault();
            Axis categoryAxis = rows ? AxisY?.FirstOrDefault() : AxisX?.FirstOrDefault();
            var points = series.Select(s => s.GetPoints()).ToList();
            int count = points.Count == 0 ? 0 : points.Max(p => p.Count);

            double left = AxisLabelWidth;
            double bottom = AxisLabelHeight;
            Model.DrawMargin.Left = left;
            Model.DrawMargin.Top = 0;
            Model.DrawMargin.Width = Math.Max(0, ActualWidth - left);
            Model.DrawMargin.Height = Math.Max(0, ActualHeight - bottom);
            Canvas.SetLeft(_drawMargin, left);
            Canvas.SetTop(_drawMargin, 0);
            _drawMargin.Width = Model.DrawMargin.Width;
            _drawMargin.Height = Model.DrawMargin.Height;

            var values = points.SelectMany(p => p).Select(p => rows ? p.X : p.Y).ToList();
            double min = valueAxis != null && !double.IsNaN(valueAxis.MinValue) ? valueAxis.MinValue : Math.Min(0, values.DefaultIfEmpty(0).Min());
            double max = valueAxis != null && !double.IsNaN(valueAxis.MaxValue) ? valueAxis.MaxValue : Math.Max(0, values.DefaultIfEmpty(1).Max());
            if (max <= min) max = min + 1;

            DrawValueScale(valueAxis, rows, min, max);
            if (count > 0)
            {
                DrawCategoryLabels(categoryAxis, rows, count);
                for (int i = 0; i < series.Count; i++)
                    DrawBars(series[i], points[i], rows, count, i, series.Count, min, max);
            }

            if (VisualElements != null && Model.AreComponentsLoaded)
                foreach (ICartesianVisualElement element in VisualElements) element.AddOrMove(Model);
        }

        private double ValueToPixel(double value, bool rows, double min, double max)
        {
            return rows
                ? (value - min) / (max - min) * Model.DrawMargin.Width
                : Model.DrawMargin.Height - (value - min) / (max - min) * Model.DrawMargin.Height;
        }

        private void DrawValueScale(Axis axis, bool rows, double min, double max)
        {
            const int ticks = 5;
            for (int i = 0; i <= ticks; i++)
            {
                double value = min + (max - min) * i / ticks;
                double pixel = ValueToPixel(value, rows, min, max);
                Separator separator = axis?.Separator;
                if (separator != null && separator.StrokeThickness > 0 && separator.Visibility == Visibility.Visible)
                {
                    var line = rows
                        ? new Line { X1 = pixel, X2 = pixel, Y1 = 0, Y2 = Model.DrawMargin.Height }
                        : new Line { X1 = 0, X2 = Model.DrawMargin.Width, Y1 = pixel, Y2 = pixel };
                    line.Stroke = separator.Stroke ?? Brushes.LightGray;
                    line.StrokeThickness = separator.StrokeThickness;
                    AddToMargin(line);
                }
                string text = axis != null ? axis.Format(value) : value.ToString("0.##");
                AddLabel(text, axis, rows ? Model.DrawMargin.Left + pixel : 0, rows ? Model.DrawMargin.Height : pixel - AxisLabelHeight / 2);
            }
        }

        private void DrawCategoryLabels(Axis axis, bool rows, int count)
        {
            if (axis?.Labels == null) return;
            double step = axis.Separator != null && !double.IsNaN(axis.Separator.Step) && axis.Separator.Step >= 1 ? axis.Separator.Step : 1;
            double band = (rows ? Model.DrawMargin.Height : Model.DrawMargin.Width) / count;
            for (int i = 0; i < Math.Min(count, axis.Labels.Count); i += (int)step)
            {
                if (rows)
                    AddLabel(axis.Labels[i], axis, 0, Model.DrawMargin.Height - (i + 1) * band + (band - AxisLabelHeight) / 2);
                else
                    AddLabel(axis.Labels[i], axis, Model.DrawMargin.Left + i * band, Model.DrawMargin.Height);
            }
        }

        private void DrawBars(Series series, IList<ChartPoint> points, bool rows, int count, int seriesIndex, int seriesCount, double min, double max)
        {
            double band = (rows ? Model.DrawMargin.Height : Model.DrawMargin.Width) / count;
            double padding = series is RowSeries row ? row.RowPadding : ((ColumnSeries)series).ColumnPadding;
            double maxThickness = series is RowSeries row2 ? row2.MaxRowHeigth : ((ColumnSeries)series).MaxColumnWidth;
            double thickness = Math.Max(1, Math.Min(maxThickness, band - 2 * padding) / seriesCount);
            double zero = ValueToPixel(Math.Max(min, Math.Min(max, 0)), rows, min, max);
            foreach (ChartPoint point in points)
            {
                double pixel = ValueToPixel(rows ? point.X : point.Y, rows, min, max);
                double offset = point.Key * band + (band - thickness * seriesCount) / 2 + seriesIndex * thickness;
                var bar = new Rectangle
                {
                    Fill = point.Fill as Brush ?? series.Fill ?? Brushes.SteelBlue,
                    Stroke = series.Stroke,
                    StrokeThickness = series.StrokeThickness,
                    Width = rows ? Math.Abs(pixel - zero) : thickness,
                    Height = rows ? thickness : Math.Abs(pixel - zero),
                    Tag = point
                };
                Canvas.SetLeft(bar, rows ? Math.Min(pixel, zero) : offset);
                Canvas.SetTop(bar, rows ? Model.DrawMargin.Height - offset - thickness : Math.Min(pixel, zero));
                bar.MouseEnter += (s, e) => DataHover?.Invoke(this, (ChartPoint)((FrameworkElement)s).Tag);
                AddToMargin(bar);
                if (series.DataLabels)
                {
                    var label = new ContentControl { Content = point, ContentTemplate = series.DataLabelsTemplate };
                    if (series.DataLabelsTemplate == null) label.Content = series.LabelPoint(point);
                    Canvas.SetLeft(label, rows ? Math.Max(pixel, zero) + 2 : offset);
                    Canvas.SetTop(label, rows ? Model.DrawMargin.Height - offset - thickness : Math.Min(pixel, zero) - AxisLabelHeight);
                    AddToMargin(label);
                }
            }
        }

        private void AddLabel(string text, Axis axis, double x, double y)
        {
            var label = new TextBlock { Text = text };
            if (axis != null)
            {
                label.FontSize = axis.FontSize;
                label.FontFamily = axis.FontFamily;
                if (axis.Foreground != null) label.Foreground = axis.Foreground;
            }
            Canvas.SetLeft(label, x);
            Canvas.SetTop(label, y);
            _canvas.Children.Add(label);
            _drawn.Add(label);
        }

        private void AddToMargin(UIElement element)
        {
            _drawMargin.Children.Add(element);
            _drawn.Add(element);
        }

        private static void OnCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var chart = (CartesianChart)d;
            if (e.OldValue is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= chart.Collection_CollectionChanged;
            if (e.NewValue is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += chart.Collection_CollectionChanged;
            if (e.Property == VisualElementsProperty && e.OldValue is VisualElementsCollection oldElements)
                foreach (ICartesianVisualElement element in oldElements) element.Remove(chart.Model);
            chart.Redraw();
        }

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (sender is VisualElementsCollection && e.OldItems != null)
                foreach (ICartesianVisualElement element in e.OldItems) element.Remove(Model);
            if (sender is VisualElementsCollection && e.Action == NotifyCollectionChangedAction.Reset)
                foreach (UIElement element in _drawMargin.Children.OfType<UIElement>().Where(c => !_drawn.Contains(c)).ToList())
                    _drawMargin.Children.Remove(element);
            Redraw();
        }
    }
}
