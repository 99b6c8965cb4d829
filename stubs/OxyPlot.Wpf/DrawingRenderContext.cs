// Stands in for the OxyPlot WPF control library (OxyPlot.Wpf render context): draws the lines, polygons
// and texts of an OxyPlot.Core model on a WPF DrawingContext.
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    internal class DrawingRenderContext : RenderContextBase
    {
        private readonly DrawingContext dc;

        private int clips;

        public DrawingRenderContext(DrawingContext dc)
        {
            this.dc = dc;
            RendersToScreen = true;
        }

        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin, bool aliased)
        {
            if (points.Count < 2 || !stroke.IsVisible() || thickness <= 0)
            {
                return;
            }
            dc.DrawGeometry(null, MakePen(stroke, thickness, dashArray, lineJoin), Geometry(points, false));
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin, bool aliased)
        {
            if (points.Count < 2)
            {
                return;
            }
            Brush brush = fill.IsVisible() ? new SolidColorBrush(ToColor(fill)) : null;
            Pen pen = stroke.IsVisible() && thickness > 0 ? MakePen(stroke, thickness, dashArray, lineJoin) : null;
            if (brush != null || pen != null)
            {
                dc.DrawGeometry(brush, pen, Geometry(points, true));
            }
        }

        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotate, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
        {
            if (string.IsNullOrEmpty(text) || !fill.IsVisible())
            {
                return;
            }
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, new SolidColorBrush(ToColor(fill)));
            if (maxSize.HasValue)
            {
                formatted.MaxTextWidth = System.Math.Max(1, maxSize.Value.Width);
                formatted.MaxTextHeight = System.Math.Max(1, maxSize.Value.Height);
            }
            double dx = halign == HorizontalAlignment.Center ? -formatted.Width / 2 : halign == HorizontalAlignment.Right ? -formatted.Width : 0;
            double dy = valign == VerticalAlignment.Middle ? -formatted.Height / 2 : valign == VerticalAlignment.Bottom ? -formatted.Height : 0;
            dc.PushTransform(new TranslateTransform(p.X, p.Y));
            dc.PushTransform(new RotateTransform(rotate));
            dc.DrawText(formatted, new Point(dx, dy));
            dc.Pop();
            dc.Pop();
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text))
            {
                return OxySize.Empty;
            }
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, Brushes.Black);
            return new OxySize(formatted.Width, formatted.Height);
        }

        public override bool SetClip(OxyRect clippingRect)
        {
            dc.PushClip(new RectangleGeometry(new Rect(clippingRect.Left, clippingRect.Top, clippingRect.Width, clippingRect.Height)));
            clips++;
            return true;
        }

        public override void ResetClip()
        {
            if (clips > 0)
            {
                dc.Pop();
                clips--;
            }
        }

        private static FormattedText Format(string text, string fontFamily, double fontSize, double fontWeight, Brush brush)
        {
            var typeface = new Typeface(new FontFamily(fontFamily ?? "Segoe UI"), FontStyles.Normal,
                fontWeight >= 700 ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal, FontStretches.Normal);
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize > 0 ? fontSize : 12, brush, 1.0);
        }

        private static Geometry Geometry(IList<ScreenPoint> points, bool closed)
        {
            var geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                context.BeginFigure(new Point(points[0].X, points[0].Y), closed, closed);
                for (int i = 1; i < points.Count; i++)
                {
                    context.LineTo(new Point(points[i].X, points[i].Y), true, false);
                }
            }
            geometry.Freeze();
            return geometry;
        }

        private static Pen MakePen(OxyColor stroke, double thickness, double[] dashArray, LineJoin lineJoin)
        {
            var pen = new Pen(new SolidColorBrush(ToColor(stroke)), thickness)
            {
                LineJoin = lineJoin == LineJoin.Round ? PenLineJoin.Round : lineJoin == LineJoin.Bevel ? PenLineJoin.Bevel : PenLineJoin.Miter
            };
            if (dashArray != null && dashArray.Length > 0)
            {
                pen.DashStyle = new DashStyle(dashArray, 0);
            }
            return pen;
        }

        private static Color ToColor(OxyColor c)
        {
            return Color.FromArgb(c.A, c.R, c.G, c.B);
        }
    }
}
