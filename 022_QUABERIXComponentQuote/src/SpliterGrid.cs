/*
 * UniformGrid that draws a 1-unit horizontal line in SpliterBrush at the bottom of each row of its
 * children.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    public class SpliterGrid : UniformGrid
    {
        public static readonly DependencyProperty SpliterBrushProperty =
           DependencyProperty.Register(nameof(SpliterBrush), typeof(Brush), typeof(SpliterGrid), new PropertyMetadata(null) { });

        public Brush SpliterBrush
        {
            get { return (Brush)GetValue(SpliterBrushProperty); }
            set { SetValue(SpliterBrushProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            // Without this check the row count below would divide by zero.
            if (Columns <= 0)
                return;

            // The row count rounds up, so 7 children in 3 columns gives 2, plus 1 for the
            // remainder, making 3 rows. With no children it is 0 and no line is drawn.
            int rows = this.InternalChildren.Count / Columns;
            if (this.InternalChildren.Count % Columns != 0)
                rows++;
            var pen = new Pen(SpliterBrush, 1d);
            pen.DashStyle = DashStyles.Solid;
            var actualY = this.ActualHeight / rows;
            double _h = actualY;
            // Lines fall at each multiple of the row height, so 3 rows in a height of 300 give
            // lines at 100, 200 and 300, the last on the bottom edge.
            for (int i = 0; i < rows; i++)
            {
                dc.DrawLine(pen, new Point(0, _h), new Point(this.ActualWidth, _h));
                _h = _h + actualY;
            }
        }
    }
}
