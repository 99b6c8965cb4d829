// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): margins left of the text view.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
    public abstract partial class AbstractMargin : FrameworkElement
    {
        public static readonly DependencyProperty TextViewProperty =
            DependencyProperty.Register(nameof(TextView), typeof(TextView), typeof(AbstractMargin), new FrameworkPropertyMetadata(null, (d, e) => ((AbstractMargin)d).OnTextViewChanged((TextView)e.OldValue, (TextView)e.NewValue)));

        public TextView TextView
        {
            get { return (TextView)GetValue(TextViewProperty); }
            set { SetValue(TextViewProperty, value); }
        }

        public TextDocument Document { get; private set; }

        protected virtual void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            if (oldTextView != null)
                oldTextView.DocumentChanged -= TextViewDocumentChanged;
            if (newTextView != null)
                newTextView.DocumentChanged += TextViewDocumentChanged;
            TextViewDocumentChanged(null, EventArgs.Empty);
        }

        protected virtual void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
        {
        }

        void TextViewDocumentChanged(object sender, EventArgs e)
        {
            TextDocument old = Document;
            Document = TextView?.Document;
            if (old != Document)
                OnDocumentChanged(old, Document);
        }
    }

    public partial class LineNumberMargin : AbstractMargin
    {
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            if (oldTextView != null)
                oldTextView.VisualLinesChanged -= OnVisualLinesChanged;
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
                newTextView.VisualLinesChanged += OnVisualLinesChanged;
            InvalidateMeasure();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            int digits = Math.Max(2, (Document?.LineCount ?? 1).ToString(CultureInfo.InvariantCulture).Length);
            return new Size((digits + 1) * (TextView?.WideSpaceWidth ?? 8), 0);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (TextView == null || !TextView.VisualLinesValid)
                return;
            var typeface = new Typeface(TextElement.GetFontFamily(this), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
            foreach (VisualLine line in TextView.VisualLines)
            {
                var text = new FormattedText(line.FirstDocumentLine.LineNumber.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, typeface, TextElement.GetFontSize(this), Brushes.Gray, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                drawingContext.DrawText(text, new Point(RenderSize.Width - text.Width - TextView.WideSpaceWidth / 2, line.VisualTop - TextView.VerticalOffset));
            }
        }

        void OnVisualLinesChanged(object sender, EventArgs e)
        {
            InvalidateMeasure();
            InvalidateVisual();
        }
    }

    public static partial class DottedLineMargin
    {
        static readonly object tag = new object();

        public static UIElement Create()
        {
            return new Line
            {
                X1 = 0, Y1 = 0, X2 = 0, Y2 = 1,
                StrokeDashArray = { 0, 2 },
                Stretch = Stretch.Fill,
                StrokeThickness = 1,
                Stroke = Brushes.Gray,
                Margin = new Thickness(2, 0, 2, 0),
                Tag = tag
            };
        }

        public static bool IsDottedLineMargin(UIElement element)
        {
            return element is Line line && line.Tag == tag;
        }
    }
}
