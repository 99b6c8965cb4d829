using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// 加载提示: a turning ring with the progress text (e.g. "40%") in its middle, shown while a
    /// window fills itself.
    /// </summary>
    public class LoadingCircle : UserControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(LoadingCircle),
            new PropertyMetadata(string.Empty, (d, e) => ((LoadingCircle)d).text.Text = e.NewValue as string));

        private readonly TextBlock text = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };

        public LoadingCircle()
        {
            var rotate = new RotateTransform();
            var ring = new Ellipse
            {
                Width = 48,
                Height = 48,
                StrokeThickness = 4,
                Stroke = Brushes.SteelBlue,
                StrokeDashArray = new DoubleCollection { 6, 3 },
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = rotate
            };
            var grid = new Grid();
            grid.Children.Add(ring);
            grid.Children.Add(text);
            Content = grid;

            var turn = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever };
            IsVisibleChanged += (s, e) => rotate.BeginAnimation(RotateTransform.AngleProperty, IsVisible ? turn : null);
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
