// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): foldings, the manager that keeps them and the margin that toggles them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Folding
{
    public partial class NewFolding : ISegment
    {
        public NewFolding()
        {
        }

        public NewFolding(int start, int end)
        {
            if (end < start)
                throw new ArgumentException("'start' must be less than 'end'");
            StartOffset = start;
            EndOffset = end;
        }

        public int StartOffset { get; set; }
        public int EndOffset { get; set; }
        public string Name { get; set; }
        public bool DefaultClosed { get; set; }
        public bool IsDefinition { get; set; }

        int ISegment.Offset => StartOffset;
        int ISegment.Length => EndOffset - StartOffset;
    }

    public sealed partial class FoldingSection : TextSegment
    {
        readonly FoldingManager manager;
        bool isFolded;

        internal FoldingSection(FoldingManager manager, int startOffset, int endOffset)
        {
            this.manager = manager;
            StartOffset = startOffset;
            Length = endOffset - startOffset;
        }

        public bool IsFolded
        {
            get { return isFolded; }
            set
            {
                if (isFolded == value)
                    return;
                isFolded = value;
                manager.Redraw();
            }
        }

        internal bool IsFoldedSilently
        {
            set { isFolded = value; }
        }

        public string Title { get; set; }
        public object Tag { get; set; }
        public string TextContent => manager.Document.GetText(StartOffset, Length);
    }

    /// <summary>Keeps the foldings of one document; the offsets follow the document's edits.</summary>
    public partial class FoldingManager
    {
        readonly TextSegmentCollection<FoldingSection> foldings;
        readonly List<TextView> textViews = new List<TextView>();

        public FoldingManager(TextDocument document)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
            foldings = new TextSegmentCollection<FoldingSection>(document);
        }

        public TextDocument Document { get; }
        public IEnumerable<FoldingSection> AllFoldings => foldings.ToList();

        public FoldingSection CreateFolding(int startOffset, int endOffset)
        {
            if (startOffset >= endOffset)
                throw new ArgumentException("startOffset must be less than endOffset");
            var folding = new FoldingSection(this, startOffset, endOffset);
            foldings.Add(folding);
            Redraw();
            return folding;
        }

        public void RemoveFolding(FoldingSection fs)
        {
            foldings.Remove(fs);
            Redraw();
        }

        public void Clear()
        {
            foldings.Clear();
            Redraw();
        }

        public IEnumerable<FoldingSection> GetFoldingsAt(int startOffset)
        {
            return foldings.Where(f => f.StartOffset == startOffset).ToList();
        }

        /// <summary>The first folded section starting at or after the offset, or -1.</summary>
        public int GetNextFoldedFoldingStart(int startOffset)
        {
            FoldingSection next = foldings.Where(f => f.IsFolded && f.StartOffset >= startOffset).OrderBy(f => f.StartOffset).FirstOrDefault();
            return next?.StartOffset ?? -1;
        }

        /// <summary>
        /// Replaces the foldings with <paramref name="newFoldings"/> (sorted by start). A folding with the same
        /// start and end as an existing one keeps its folded state; new ones start closed when DefaultClosed is set.
        /// Old foldings starting at or after <paramref name="firstErrorOffset"/> (when not -1) are kept.
        /// </summary>
        public void UpdateFoldings(IEnumerable<NewFolding> newFoldings, int firstErrorOffset)
        {
            if (newFoldings == null)
                throw new ArgumentNullException(nameof(newFoldings));
            if (firstErrorOffset < 0)
                firstErrorOffset = int.MaxValue;
            List<FoldingSection> old = foldings.ToList();
            var kept = new HashSet<FoldingSection>();
            int previousStart = int.MinValue;
            foreach (NewFolding newFolding in newFoldings)
            {
                if (newFolding.StartOffset < previousStart)
                    throw new ArgumentException("newFoldings must be sorted by start offset");
                previousStart = newFolding.StartOffset;
                if (newFolding.StartOffset == newFolding.EndOffset)
                    continue;
                FoldingSection match = old.FirstOrDefault(f => !kept.Contains(f) && f.StartOffset == newFolding.StartOffset && f.EndOffset == newFolding.EndOffset);
                if (match == null)
                {
                    match = new FoldingSection(this, newFolding.StartOffset, newFolding.EndOffset) { IsFoldedSilently = newFolding.DefaultClosed };
                    foldings.Add(match);
                }
                match.Title = newFolding.Name;
                kept.Add(match);
            }
            foreach (FoldingSection folding in old.Where(f => !kept.Contains(f) && f.StartOffset < firstErrorOffset))
                foldings.Remove(folding);
            Redraw();
        }

        public static FoldingManager Install(TextArea textArea)
        {
            if (textArea == null)
                throw new ArgumentNullException(nameof(textArea));
            var manager = new FoldingManager(textArea.Document);
            manager.textViews.Add(textArea.TextView);
            textArea.TextView.ElementGenerators.Add(new FoldingElementGenerator { FoldingManager = manager });
            textArea.LeftMargins.Add(new FoldingMargin { FoldingManager = manager });
            return manager;
        }

        public static void Uninstall(FoldingManager manager)
        {
            if (manager == null)
                throw new ArgumentNullException(nameof(manager));
            foreach (TextView textView in manager.textViews)
            {
                foreach (FoldingElementGenerator generator in textView.ElementGenerators.OfType<FoldingElementGenerator>().Where(g => g.FoldingManager == manager).ToList())
                    textView.ElementGenerators.Remove(generator);
                TextArea textArea = textView.textArea;
                if (textArea != null)
                    foreach (FoldingMargin margin in textArea.LeftMargins.OfType<FoldingMargin>().Where(m => m.FoldingManager == manager).ToList())
                        textArea.LeftMargins.Remove(margin);
            }
            manager.textViews.Clear();
        }

        internal void Redraw()
        {
            foreach (TextView textView in textViews)
                textView.Redraw();
        }
    }

    /// <summary>Shows a folded section as one "..." element, so the lines it spans join one visual line.</summary>
    public partial class FoldingElementGenerator : VisualLineElementGenerator
    {
        public FoldingManager FoldingManager { get; set; }

        public override int GetFirstInterestedOffset(int startOffset)
        {
            return FoldingManager?.GetNextFoldedFoldingStart(startOffset) ?? -1;
        }

        public override VisualLineElement ConstructElement(int offset)
        {
            FoldingSection folding = FoldingManager?.GetFoldingsAt(offset).Where(f => f.IsFolded).OrderByDescending(f => f.EndOffset).FirstOrDefault();
            if (folding == null)
                return null;
            int end = Math.Min(folding.EndOffset, CurrentContext.Document.TextLength);
            return new FormattedTextElement(string.IsNullOrEmpty(folding.Title) ? "..." : folding.Title, end - offset);
        }
    }

    /// <summary>Draws a box at each line where a folding starts; a click on it folds or unfolds.</summary>
    public partial class FoldingMargin : AbstractMargin
    {
        const double BoxSize = 9;

        public FoldingManager FoldingManager { get; set; }

        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            if (oldTextView != null)
                oldTextView.VisualLinesChanged -= OnVisualLinesChanged;
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
                newTextView.VisualLinesChanged += OnVisualLinesChanged;
        }

        protected override Size MeasureOverride(Size availableSize) => new Size(BoxSize + 6, 0);

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (TextView == null || FoldingManager == null || !TextView.VisualLinesValid)
                return;
            var pen = new Pen(Brushes.Gray, 1);
            foreach (VisualLine line in TextView.VisualLines)
            {
                FoldingSection folding = GetFoldingOnLine(line);
                if (folding == null)
                    continue;
                double top = line.VisualTop - TextView.VerticalOffset + (line.Height - BoxSize) / 2;
                var box = new Rect(3, top, BoxSize, BoxSize);
                drawingContext.DrawRectangle(Brushes.White, pen, box);
                drawingContext.DrawLine(pen, new Point(box.Left + 2, box.Top + BoxSize / 2), new Point(box.Right - 2, box.Top + BoxSize / 2));
                if (folding.IsFolded)
                    drawingContext.DrawLine(pen, new Point(box.Left + BoxSize / 2, box.Top + 2), new Point(box.Left + BoxSize / 2, box.Bottom - 2));
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            VisualLine line = TextView?.GetVisualLineFromVisualTop(e.GetPosition(TextView).Y + TextView.VerticalOffset);
            FoldingSection folding = line == null ? null : GetFoldingOnLine(line);
            if (folding != null)
            {
                folding.IsFolded = !folding.IsFolded;
                e.Handled = true;
            }
        }

        FoldingSection GetFoldingOnLine(VisualLine line)
        {
            return FoldingManager.AllFoldings.FirstOrDefault(f => f.StartOffset >= line.StartOffset && f.StartOffset <= line.FirstDocumentLine.EndOffset);
        }

        void OnVisualLinesChanged(object sender, EventArgs e) => InvalidateVisual();
    }
}
