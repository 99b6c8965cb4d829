// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): the view that lays the document out in visual lines and draws it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Rendering
{
    /// <summary>
    /// Lays out every line of the document (no virtualisation) and draws it with one fixed-width column per
    /// character. The view does not scroll itself: the editor's scroll viewer moves it with its margins, so
    /// its own scroll offsets stay zero.
    /// </summary>
    public partial class TextView : FrameworkElement
    {
        TextDocument document;
        TextEditorOptions options;
        readonly List<VisualLine> visualLines = new List<VisualLine>();
        internal TextArea textArea;

        public TextView()
        {
            Services = new ServiceContainer();
            ElementGenerators = Observe(new ObservableCollection<VisualLineElementGenerator>());
            LineTransformers = Observe(new ObservableCollection<IVisualLineTransformer>());
            BackgroundRenderers = Observe(new ObservableCollection<IBackgroundRenderer>());
            ClipToBounds = true;
        }

        public event EventHandler DocumentChanged;
        public event EventHandler VisualLinesChanged;

        public TextDocument Document
        {
            get { return document; }
            set
            {
                if (document == value)
                    return;
                if (document != null)
                    document.Changed -= OnDocumentTextChanged;
                document = value;
                if (document != null)
                    document.Changed += OnDocumentTextChanged;
                Redraw();
                DocumentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public TextEditorOptions Options
        {
            get { return options; }
            set
            {
                if (options != null)
                    options.PropertyChanged -= OnOptionChanged;
                options = value;
                if (options != null)
                    options.PropertyChanged += OnOptionChanged;
                Redraw();
            }
        }

        public ServiceContainer Services { get; }
        public IList<VisualLineElementGenerator> ElementGenerators { get; }
        public IList<IVisualLineTransformer> LineTransformers { get; }
        public IList<IBackgroundRenderer> BackgroundRenderers { get; }

        public bool VisualLinesValid { get; private set; }

        public ReadOnlyCollection<VisualLine> VisualLines
        {
            get
            {
                EnsureVisualLines();
                return visualLines.AsReadOnly();
            }
        }

        public double VerticalOffset => 0;
        public double HorizontalOffset => 0;
        public Vector ScrollOffset => new Vector(HorizontalOffset, VerticalOffset);

        public double DefaultLineHeight => Math.Ceiling(GetFontSize() * TextElement.GetFontFamily(this).LineSpacing);

        public double WideSpaceWidth => CreateText("x", Brushes.Black).WidthIncludingTrailingWhitespace;

        public object GetService(Type serviceType)
        {
            return Services.GetService(serviceType);
        }

        public void Redraw()
        {
            VisualLinesValid = false;
            InvalidateMeasure();
            InvalidateVisual();
        }

        public void EnsureVisualLines()
        {
            if (VisualLinesValid)
                return;
            visualLines.Clear();
            if (document != null)
            {
                double top = 0;
                int lineNumber = 1;
                while (lineNumber <= document.LineCount)
                {
                    VisualLine visualLine = BuildVisualLine(document.GetLineByNumber(lineNumber), top);
                    visualLines.Add(visualLine);
                    top += visualLine.Height;
                    lineNumber = visualLine.LastDocumentLine.LineNumber + 1;
                }
            }
            VisualLinesValid = true;
            VisualLinesChanged?.Invoke(this, EventArgs.Empty);
        }

        public VisualLine GetVisualLineFromVisualTop(double visualTop)
        {
            return VisualLines.FirstOrDefault(l => visualTop >= l.VisualTop && visualTop < l.VisualTop + l.Height);
        }

        public VisualLine GetVisualLine(int documentLineNumber)
        {
            return VisualLines.FirstOrDefault(l => documentLineNumber >= l.FirstDocumentLine.LineNumber && documentLineNumber <= l.LastDocumentLine.LineNumber);
        }

        /// <summary>The document position under a point of this view, or null below the last line.</summary>
        public TextViewPosition? GetPosition(Point visualPosition)
        {
            VisualLine line = GetVisualLineFromVisualTop(visualPosition.Y + VerticalOffset);
            if (line == null)
                return null;
            int column = (int)Math.Round((visualPosition.X + HorizontalOffset) / WideSpaceWidth);
            int offset = Math.Min(line.StartOffset + line.GetRelativeOffset(Math.Max(0, column)), line.LastDocumentLine.EndOffset);
            return new TextViewPosition(document.GetLocation(offset));
        }

        /// <summary>Top-left corner of an offset's character in this view.</summary>
        public Point GetVisualPosition(int offset)
        {
            VisualLine line = GetVisualLine(document.GetLineByOffset(offset).LineNumber);
            if (line == null)
                return new Point();
            return new Point(line.GetVisualColumn(offset - line.StartOffset) * WideSpaceWidth - HorizontalOffset, line.VisualTop - VerticalOffset);
        }

        VisualLine BuildVisualLine(DocumentLine firstLine, double top)
        {
            var visualLine = new VisualLine(this, firstLine) { VisualTop = top, Height = DefaultLineHeight };
            var context = new RunConstructionContext(this, visualLine);
            foreach (VisualLineElementGenerator generator in ElementGenerators)
                generator.StartGeneration(context);
            var elements = new List<VisualLineElement>();
            DocumentLine lastLine = firstLine;
            int offset = firstLine.Offset, askFrom = offset;
            while (true)
            {
                int next = lastLine.EndOffset;
                VisualLineElementGenerator chosen = null;
                foreach (VisualLineElementGenerator generator in ElementGenerators)
                {
                    int interest = generator.GetFirstInterestedOffset(askFrom);
                    if (interest >= askFrom && interest <= next && (chosen == null || interest < next))
                    {
                        next = interest;
                        chosen = generator;
                    }
                }
                if (next > offset)
                    elements.Add(new VisualLineText(next - offset) { RelativeTextOffset = offset - firstLine.Offset });
                offset = askFrom = next;
                VisualLineElement element = chosen?.ConstructElement(offset);
                if (element == null)
                {
                    if (chosen == null || offset >= lastLine.EndOffset)
                        break;
                    askFrom = offset + 1;
                    continue;
                }
                element.RelativeTextOffset = offset - firstLine.Offset;
                elements.Add(element);
                offset += element.DocumentLength;
                askFrom = element.DocumentLength == 0 ? offset + 1 : offset;
                if (offset > lastLine.EndOffset)
                    lastLine = document.GetLineByOffset(Math.Min(offset, document.TextLength));
            }
            foreach (VisualLineElementGenerator generator in ElementGenerators)
                generator.FinishGeneration();
            visualLine.LastDocumentLine = lastLine;
            foreach (IVisualLineTransformer transformer in LineTransformers.ToList())
                transformer.Transform(context, elements);
            visualLine.SetElements(elements);
            return visualLine;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            EnsureVisualLines();
            double width = visualLines.Count == 0 ? 0 : visualLines.Max(l => l.VisualLength) * WideSpaceWidth;
            double height = visualLines.Count == 0 ? DefaultLineHeight : visualLines.Last().VisualTop + visualLines.Last().Height;
            return new Size(width + WideSpaceWidth, height);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            EnsureVisualLines();
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            foreach (IBackgroundRenderer renderer in BackgroundRenderers.Where(r => r.Layer == KnownLayer.Background || r.Layer == KnownLayer.Selection).ToList())
                renderer.Draw(this, drawingContext);
            textArea?.DrawSelection(this, drawingContext);
            Brush foreground = TextElement.GetForeground(this) ?? Brushes.Black;
            foreach (VisualLine line in visualLines)
            {
                string text = line.GetDisplayText();
                if (options != null && options.ShowLeadingSpaces)
                {
                    int lead = text.Length - text.TrimStart(' ').Length;
                    text = new string('\u00B7', lead) + text.Substring(lead);
                }
                FormattedText formatted = CreateText(text.Replace('\t', ' '), foreground);
                foreach (VisualLineElement element in line.Elements.Where(e => e.ForegroundBrush != null && e.VisualLength > 0))
                    formatted.SetForegroundBrush(element.ForegroundBrush, element.VisualColumn, Math.Min(element.VisualLength, text.Length - element.VisualColumn));
                drawingContext.DrawText(formatted, new Point(0, line.VisualTop));
            }
            foreach (IBackgroundRenderer renderer in BackgroundRenderers.Where(r => r.Layer == KnownLayer.Text || r.Layer == KnownLayer.Caret).ToList())
                renderer.Draw(this, drawingContext);
            textArea?.DrawCaret(this, drawingContext);
        }

        FormattedText CreateText(string text, Brush foreground)
        {
            var typeface = new Typeface(TextElement.GetFontFamily(this), TextElement.GetFontStyle(this), TextElement.GetFontWeight(this), TextElement.GetFontStretch(this));
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, GetFontSize(), foreground, VisualTreeHelper.GetDpi(this).PixelsPerDip);
        }

        double GetFontSize() => TextElement.GetFontSize(this);

        void OnDocumentTextChanged(object sender, DocumentChangeEventArgs e) => Redraw();

        void OnOptionChanged(object sender, PropertyChangedEventArgs e) => Redraw();

        IList<T> Observe<T>(ObservableCollection<T> collection)
        {
            collection.CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (ITextViewConnect item in e.OldItems.OfType<ITextViewConnect>())
                        item.RemoveFromTextView(this);
                if (e.NewItems != null)
                    foreach (ITextViewConnect item in e.NewItems.OfType<ITextViewConnect>())
                        item.AddToTextView(this);
                Redraw();
            };
            return collection;
        }

        sealed class RunConstructionContext : ITextRunConstructionContext
        {
            public RunConstructionContext(TextView textView, VisualLine visualLine)
            {
                TextView = textView;
                VisualLine = visualLine;
            }

            public TextDocument Document => TextView.Document;
            public TextView TextView { get; }
            public VisualLine VisualLine { get; }
        }
    }

    /// <summary>Builds the outline of document segments as shown, for background renderers.</summary>
    public sealed partial class BackgroundGeometryBuilder
    {
        readonly List<Rect> rects = new List<Rect>();

        public bool AlignToWholePixels { get; set; }
        public double BorderThickness { get; set; }
        public double CornerRadius { get; set; }

        public void AddSegment(TextView textView, ISegment segment)
        {
            rects.AddRange(GetRectsForSegment(textView, segment));
        }

        public void AddRectangle(TextView textView, Rect rectangle)
        {
            rects.Add(rectangle);
        }

        public Geometry CreateGeometry()
        {
            if (rects.Count == 0)
                return null;
            var group = new GeometryGroup();
            foreach (Rect rect in rects)
            {
                Rect r = rect;
                if (AlignToWholePixels)
                    r = new Rect(Math.Round(r.X), Math.Round(r.Y), Math.Round(r.Width), Math.Round(r.Height));
                r.Inflate(BorderThickness / 2, BorderThickness / 2);
                group.Children.Add(new RectangleGeometry(r, CornerRadius, CornerRadius));
            }
            return group;
        }

        /// <summary>One rectangle per visual line that the segment touches.</summary>
        public static IEnumerable<Rect> GetRectsForSegment(TextView textView, ISegment segment)
        {
            double charWidth = textView.WideSpaceWidth;
            foreach (VisualLine line in textView.VisualLines)
            {
                int lineEnd = line.LastDocumentLine.EndOffset;
                if (segment.EndOffset < line.StartOffset || segment.Offset > lineEnd)
                    continue;
                int startColumn = line.GetVisualColumn(Math.Max(segment.Offset, line.StartOffset) - line.StartOffset);
                int endColumn = line.GetVisualColumn(Math.Min(segment.EndOffset, lineEnd) - line.StartOffset);
                double width = Math.Max(endColumn - startColumn, segment.Length == 0 ? 0 : 1) * charWidth;
                yield return new Rect(startColumn * charWidth - textView.HorizontalOffset, line.VisualTop - textView.VerticalOffset, width, line.Height);
            }
        }
    }
}
