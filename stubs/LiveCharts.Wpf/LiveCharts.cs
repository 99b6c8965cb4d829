// Stands in for the LiveCharts chart library (LiveCharts core): values, points, mappers and the
// chart model that visual elements are drawn against.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using LiveCharts.Definitions.Charts;

namespace LiveCharts
{
    public interface IChartValues : IList, INotifyCollectionChanged
    {
    }

    public class ChartValues<T> : ObservableCollection<T>, IChartValues
    {
        public ChartValues()
        {
        }

        public ChartValues(IEnumerable<T> collection) : base(collection)
        {
        }
    }

    public interface ISeriesView
    {
        string Title { get; set; }

        IChartValues Values { get; set; }

        object Configuration { get; set; }

        Func<ChartPoint, string> LabelPoint { get; set; }
    }

    public class SeriesCollection : ObservableCollection<ISeriesView>
    {
    }

    /// <summary>One value of a series, placed by the series' mapper.</summary>
    public class ChartPoint
    {
        public double X { get; set; }

        public double Y { get; set; }

        public int Key { get; set; }

        public object Instance { get; set; }

        public object Fill { get; set; }

        public ISeriesView SeriesView { get; set; }
    }

    public enum TooltipSelectionMode
    {
        Auto,
        OnlySender,
        SharedXValues,
        SharedYValues,
        SharedXInSeries,
        SharedYInSeries
    }

    public interface IChartLegend : INotifyPropertyChanged
    {
        List<LiveCharts.Wpf.SeriesViewModel> Series { get; set; }
    }

    public interface IChartTooltip : INotifyPropertyChanged
    {
        LiveCharts.Wpf.TooltipData Data { get; set; }

        TooltipSelectionMode? SelectionMode { get; set; }
    }
}

namespace LiveCharts.Configurations
{
    /// <summary>Tells how a value of type T becomes a point: its X, its Y and its fill.</summary>
    public class CartesianMapper<T>
    {
        private Func<T, int, double> _x = (value, index) => index;
        private Func<T, int, double> _y = (value, index) => Convert.ToDouble(value);
        private Func<T, int, object> _fill;

        public CartesianMapper<T> X(Func<T, int, double> predicate)
        {
            _x = predicate;
            return this;
        }

        public CartesianMapper<T> Y(Func<T, int, double> predicate)
        {
            _y = predicate;
            return this;
        }

        public CartesianMapper<T> Fill(Func<T, int, object> predicate)
        {
            _fill = predicate;
            return this;
        }

        public ChartPoint Map(T value, int index)
        {
            return new ChartPoint
            {
                Key = index,
                Instance = value,
                X = _x(value, index),
                Y = _y(value, index),
                Fill = _fill?.Invoke(value, index)
            };
        }
    }
}

namespace LiveCharts.Dtos
{
    public class CoreRectangle
    {
        public double Left { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}

namespace LiveCharts.Definitions.Charts
{
    public interface IChartView
    {
        void AddToDrawMargin(UIElement element);

        void RemoveFromDrawMargin(UIElement element);
    }

    public interface ICartesianVisualElement
    {
        void AddOrMove(LiveCharts.Charts.ChartCore chart);

        void Remove(LiveCharts.Charts.ChartCore chart);
    }
}

namespace LiveCharts.Charts
{
    /// <summary>The chart's model: its view, the plot area and whether the view is loaded.</summary>
    public class ChartCore
    {
        public ChartCore(IChartView view)
        {
            View = view;
            DrawMargin = new LiveCharts.Dtos.CoreRectangle();
        }

        public IChartView View { get; }

        public bool AreComponentsLoaded { get; set; }

        public LiveCharts.Dtos.CoreRectangle DrawMargin { get; }
    }
}
