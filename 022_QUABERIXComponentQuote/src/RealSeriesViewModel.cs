/*
 * Legend series that copies five display properties from another series and adds a Margin for
 * placing it.
 */
using LiveCharts.Wpf;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    public class RealSeriesViewModel : SeriesViewModel
    {
        public RealSeriesViewModel(SeriesViewModel series)
        {
            Title = series.Title;
            Stroke = series.Stroke;
            StrokeThickness = series.StrokeThickness;
            Fill = series.Fill;
            PointGeometry = series.PointGeometry;
        }

        /// <summary>
        /// Plain property with no change notification, so it must be set before the instance is
        /// bound, as the legend does while it rebuilds its list.
        /// </summary>
        public Thickness Margin { get; set; }
    }
}
