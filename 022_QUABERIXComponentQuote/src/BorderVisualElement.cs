/*
 * Stretches a WPF Border over the plotting area of a LiveCharts cartesian chart. AddOrMove puts
 * the private Border into the chart's draw margin on its first effective call. On every call it
 * pins the Border to the top-left corner and sizes it to the current draw margin. Remove takes the
 * Border out again, and BorderBrush and BorderThickness pass straight through to it.
 */
using System.Windows;
using System.Windows.Controls;
using LiveCharts.Charts;
using LiveCharts.Definitions.Charts;

namespace QUABERIX.Component.Quote {
    public class BorderVisualElement: FrameworkElement, ICartesianVisualElement {
        readonly Border _border;

        public BorderVisualElement() {
            _border = new Border();
        }
        public System.Windows.Media.Brush BorderBrush {
            get => _border.BorderBrush;
            set => _border.BorderBrush = value;
        }
        public Thickness BorderThickness {
            get => _border.BorderThickness;
            set => _border.BorderThickness = value;
        }
        public int AxisX { get; set; }
        public int AxisY { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public void AddOrMove(ChartCore chart) {
            // A call before the chart exists or has loaded its components does nothing, so a later
            // call is needed to add the border.
            if (chart == null) return;
            if (!chart.AreComponentsLoaded) return;

            // A null Parent means the Border is not yet in the draw margin, so repeated calls
            // never add it twice.
            if (_border.Parent == null)
            {
                chart.View.AddToDrawMargin(_border);

                Canvas.SetZIndex(_border, 1000);

            }

            _border.UpdateLayout();

            Canvas.SetLeft(_border, 0);
            Canvas.SetTop(_border, 0);


            // Sizing from DrawMargin on each call keeps the border matching the plot area after
            // the chart resizes.
            _border.Width = chart.DrawMargin.Width;
            _border.Height = chart.DrawMargin.Height;
        }

        public void Remove(ChartCore chart) {
            chart.View.RemoveFromDrawMargin(_border);
        }
    }
}
