// Stands in for the OxyPlot WPF control library (OxyPlot.Wpf.PlotView): shows an OxyPlot.Core plot model,
// drawn with WPF drawing primitives, and the text of the tracker point a caller hands it.
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    public class PlotView : FrameworkElement, IPlotView
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(PlotModel), typeof(PlotView),
            new PropertyMetadata(null, (d, e) => ((PlotView)d).OnModelChanged((PlotModel)e.OldValue, (PlotModel)e.NewValue)));

        private readonly IController controller = new PlotController();

        private TrackerHitResult tracker;

        private OxyRect? zoomRectangle;

        private bool updateData = true;

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        /// <summary>The model shown, the one Model names.</summary>
        public PlotModel ActualModel => Model;

        Model IView.ActualModel => Model;

        public IController ActualController => controller;

        public OxyRect ClientArea => new OxyRect(0, 0, ActualWidth, ActualHeight);

        private void OnModelChanged(PlotModel oldModel, PlotModel newModel)
        {
            ((IPlotModel)oldModel)?.AttachPlotView(null);
            ((IPlotModel)newModel)?.AttachPlotView(this);
            tracker = null;
            InvalidatePlot(true);
        }

        public void InvalidatePlot(bool updateData = true)
        {
            this.updateData |= updateData;
            if (Dispatcher.CheckAccess())
            {
                InvalidateVisual();
            }
            else
            {
                Dispatcher.BeginInvoke(new System.Action(InvalidateVisual));
            }
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
            tracker = trackerHitResult;
            InvalidateVisual();
        }

        public void HideTracker()
        {
            tracker = null;
            InvalidateVisual();
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
            zoomRectangle = rectangle;
            InvalidateVisual();
        }

        public void HideZoomRectangle()
        {
            zoomRectangle = null;
            InvalidateVisual();
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }

        public void SetCursorType(CursorType cursorType)
        {
            switch (cursorType)
            {
                case CursorType.Pan: Cursor = Cursors.Hand; break;
                case CursorType.ZoomRectangle: Cursor = Cursors.SizeNWSE; break;
                case CursorType.ZoomHorizontal: Cursor = Cursors.SizeWE; break;
                case CursorType.ZoomVertical: Cursor = Cursors.SizeNS; break;
                default: Cursor = Cursors.Arrow; break;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent ground keeps the mouse events coming over the empty parts of the plot.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            PlotModel model = Model;
            if (model == null || ActualWidth <= 0 || ActualHeight <= 0)
            {
                return;
            }
            lock (model.SyncRoot)
            {
                ((IPlotModel)model).Update(updateData);
                updateData = false;
                ((IPlotModel)model).Render(new DrawingRenderContext(drawingContext), ActualWidth, ActualHeight);
            }
            if (zoomRectangle.HasValue)
            {
                OxyRect r = zoomRectangle.Value;
                drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(64, 255, 255, 0)), new Pen(Brushes.Black, 1), new Rect(r.Left, r.Top, r.Width, r.Height));
            }
            if (tracker != null)
            {
                string text = tracker.Text ?? tracker.DataPoint.X.ToString(CultureInfo.CurrentCulture) + ", " + tracker.DataPoint.Y.ToString(CultureInfo.CurrentCulture);
                var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, Brushes.Black, 1.0);
                Point at = new Point(tracker.Position.X, tracker.Position.Y);
                drawingContext.DrawEllipse(Brushes.Black, null, at, 2, 2);
                var box = new Rect(at.X + 6, at.Y - formatted.Height - 6, formatted.Width + 6, formatted.Height + 4);
                drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(224, 255, 255, 225)), new Pen(Brushes.Black, 0.5), box);
                drawingContext.DrawText(formatted, new Point(box.X + 3, box.Y + 2));
            }
        }
    }
}
