// Stands in for the LiveCharts chart library (LiveCharts.Wpf): axes, separators, column and row series,
// legend and tooltip data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using LiveCharts.Definitions.Charts;

namespace LiveCharts.Wpf
{
    public class Separator : FrameworkElement
    {
        public static readonly DependencyProperty StepProperty =
            DependencyProperty.Register("Step", typeof(double), typeof(Separator), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(Separator), new PropertyMetadata(null));
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Separator), new PropertyMetadata(1d));

        public double Step { get => (double)GetValue(StepProperty); set => SetValue(StepProperty, value); }

        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }

        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
    }

    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty =
            DependencyProperty.Register("Labels", typeof(IList<string>), typeof(Axis), new PropertyMetadata(null));
        public static readonly DependencyProperty LabelFormatterProperty =
            DependencyProperty.Register("LabelFormatter", typeof(Func<double, string>), typeof(Axis), new PropertyMetadata(null));
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(double), typeof(Axis), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty SeparatorProperty =
            DependencyProperty.Register("Separator", typeof(Separator), typeof(Axis), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Axis), new PropertyMetadata(null));
        public static readonly DependencyProperty FontSizeProperty = TextElement.FontSizeProperty.AddOwner(typeof(Axis));
        public static readonly DependencyProperty FontFamilyProperty = TextElement.FontFamilyProperty.AddOwner(typeof(Axis));
        public static readonly DependencyProperty ForegroundProperty = TextElement.ForegroundProperty.AddOwner(typeof(Axis));

        public Axis()
        {
            Separator = new Separator();
        }

        public IList<string> Labels { get => (IList<string>)GetValue(LabelsProperty); set => SetValue(LabelsProperty, value); }

        public Func<double, string> LabelFormatter { get => (Func<double, string>)GetValue(LabelFormatterProperty); set => SetValue(LabelFormatterProperty, value); }

        public double MinValue { get => (double)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }

        public double MaxValue { get => (double)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }

        public Separator Separator { get => (Separator)GetValue(SeparatorProperty); set => SetValue(SeparatorProperty, value); }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }

        public FontFamily FontFamily { get => (FontFamily)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }

        public Brush Foreground { get => (Brush)GetValue(ForegroundProperty); set => SetValue(ForegroundProperty, value); }

        /// <summary>Text of a value on this axis: the label at that index, else the formatter's text.</summary>
        public string Format(double value)
        {
            if (LabelFormatter != null) return LabelFormatter(value);
            int index = (int)Math.Round(value);
            if (Labels != null && index >= 0 && index < Labels.Count && Math.Abs(value - index) < 1e-9) return Labels[index];
            return value.ToString(CultureInfo.CurrentCulture);
        }
    }

    public class AxesCollection : ObservableCollection<Axis>
    {
    }

    public class VisualElementsCollection : ObservableCollection<ICartesianVisualElement>
    {
    }

    public static class DefaultGeometries
    {
        public static Geometry None => null;

        public static Geometry Circle => Geometry.Parse("M 0,0 A 180,180 180 1 1 1,1 Z");

        public static Geometry Square => Geometry.Parse("M 1,1 h -2 v -2 h 2 z");
    }

    public abstract class Series : FrameworkElement, ISeriesView
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(Series), new PropertyMetadata(null, OnChanged));
        public static readonly DependencyProperty ValuesProperty =
            DependencyProperty.Register("Values", typeof(IChartValues), typeof(Series), new PropertyMetadata(null, OnValuesChanged));
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnChanged));
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(Series), new PropertyMetadata(null, OnChanged));
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Series), new PropertyMetadata(0d, OnChanged));
        public static readonly DependencyProperty PointGeometryProperty =
            DependencyProperty.Register("PointGeometry", typeof(Geometry), typeof(Series), new PropertyMetadata(null));
        public static readonly DependencyProperty DataLabelsProperty =
            DependencyProperty.Register("DataLabels", typeof(bool), typeof(Series), new PropertyMetadata(false, OnChanged));
        public static readonly DependencyProperty DataLabelsTemplateProperty =
            DependencyProperty.Register("DataLabelsTemplate", typeof(DataTemplate), typeof(Series), new PropertyMetadata(null, OnChanged));
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(object), typeof(Series), new PropertyMetadata(null, OnChanged));

        private Func<ChartPoint, string> _labelPoint;

        internal CartesianChart Chart { get; set; }

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }

        public IChartValues Values { get => (IChartValues)GetValue(ValuesProperty); set => SetValue(ValuesProperty, value); }

        public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }

        public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }

        public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }

        public Geometry PointGeometry { get => (Geometry)GetValue(PointGeometryProperty); set => SetValue(PointGeometryProperty, value); }

        public bool DataLabels { get => (bool)GetValue(DataLabelsProperty); set => SetValue(DataLabelsProperty, value); }

        public DataTemplate DataLabelsTemplate { get => (DataTemplate)GetValue(DataLabelsTemplateProperty); set => SetValue(DataLabelsTemplateProperty, value); }

        public object Configuration { get => GetValue(ConfigurationProperty); set => SetValue(ConfigurationProperty, value); }

        /// <summary>Text of a point; by default the value axis' text of the point's value.</summary>
        public Func<ChartPoint, string> LabelPoint
        {
            get => _labelPoint ?? (p => Chart != null ? Chart.FormatValue(this, p) : p.Y.ToString(CultureInfo.CurrentCulture));
            set => _labelPoint = value;
        }

        /// <summary>The series' points, each value mapped through Configuration when one is set.</summary>
        public IList<ChartPoint> GetPoints()
        {
            var points = new List<ChartPoint>();
            if (Values == null) return points;
            var map = Configuration?.GetType().GetMethod("Map");
            for (int i = 0; i < Values.Count; i++)
            {
                ChartPoint point = map != null
                    ? (ChartPoint)map.Invoke(Configuration, new[] { Values[i], (object)i })
                    : new ChartPoint { Key = i, Instance = Values[i], X = i, Y = Convert.ToDouble(Values[i], CultureInfo.InvariantCulture) };
                point.SeriesView = this;
                points.Add(point);
            }
            return points;
        }

        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Series)d).Chart?.Redraw();
        }

        private static void OnValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var series = (Series)d;
            if (e.OldValue is IChartValues oldValues) oldValues.CollectionChanged -= series.Values_CollectionChanged;
            if (e.NewValue is IChartValues newValues) newValues.CollectionChanged += series.Values_CollectionChanged;
            series.Chart?.Redraw();
        }

        private void Values_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Chart?.Redraw();
        }
    }

    /// <summary>Vertical bars, one per value.</summary>
    public class ColumnSeries : Series
    {
        public double MaxColumnWidth { get; set; } = 35;

        public double ColumnPadding { get; set; } = 2;
    }

    /// <summary>Horizontal bars, one per value, from the bottom row up.</summary>
    public class RowSeries : Series
    {
        public double MaxRowHeigth { get; set; } = 35;

        public double RowPadding { get; set; } = 2;
    }

    public class SeriesViewModel
    {
        public string Title { get; set; }

        public Brush Stroke { get; set; }

        public double StrokeThickness { get; set; }

        public Brush Fill { get; set; }

        public Geometry PointGeometry { get; set; }
    }

    public class DataPointViewModel
    {
        public SeriesViewModel Series { get; set; }

        public ChartPoint ChartPoint { get; set; }
    }

    public class TooltipData
    {
        public Func<double, string> XFormatter { get; set; }

        public Func<double, string> YFormatter { get; set; }

        public double? SharedValue { get; set; }

        public TooltipSelectionMode SelectionMode { get; set; }

        public List<DataPointViewModel> Points { get; set; }
    }
}
