// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): visual lines and their elements.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
    public enum KnownLayer
    {
        Background,
        Selection,
        Text,
        Caret
    }

    public enum VisualYPosition
    {
        LineTop,
        TextTop,
        LineBottom,
        LineMiddle,
        TextBottom,
        TextMiddle,
        Baseline
    }

    public partial interface IBackgroundRenderer
    {
        KnownLayer Layer { get; }
        void Draw(TextView textView, DrawingContext drawingContext);
    }

    public partial interface ITextRunConstructionContext
    {
        TextDocument Document { get; }
        TextView TextView { get; }
        VisualLine VisualLine { get; }
    }

    public partial interface IVisualLineTransformer
    {
        void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements);
    }

    /// <summary>Told when it is added to or removed from a text view.</summary>
    internal interface ITextViewConnect
    {
        void AddToTextView(TextView textView);
        void RemoveFromTextView(TextView textView);
    }

    /// <summary>
    /// One line as shown: a document line, or several when a folded section joins them. The stand-in
    /// draws each visual line as one row of text, so it keeps no formatted TextLine objects: each row is
    /// listed without one.
    /// </summary>
    public sealed partial class VisualLine
    {
        List<VisualLineElement> elements = new List<VisualLineElement>();

        internal VisualLine(TextView textView, DocumentLine firstDocumentLine)
        {
            TextView = textView;
            Document = textView.Document;
            FirstDocumentLine = firstDocumentLine;
            LastDocumentLine = firstDocumentLine;
        }

        public TextView TextView { get; }
        public TextDocument Document { get; }
        public DocumentLine FirstDocumentLine { get; }
        public DocumentLine LastDocumentLine { get; internal set; }
        public int StartOffset => FirstDocumentLine.Offset;
        public double VisualTop { get; internal set; }
        public double Height { get; internal set; }
        public ReadOnlyCollection<VisualLineElement> Elements => elements.AsReadOnly();
        public ReadOnlyCollection<TextLine> TextLines => new ReadOnlyCollection<TextLine>(new TextLine[1]);
        public int VisualLength => elements.Sum(e => e.VisualLength);

        internal void SetElements(List<VisualLineElement> list)
        {
            elements = list;
            int column = 0;
            foreach (VisualLineElement element in elements)
            {
                element.VisualColumn = column;
                column += element.VisualLength;
            }
        }

        public double GetTextLineVisualYPosition(TextLine textLine, VisualYPosition yPositionMode)
        {
            switch (yPositionMode)
            {
                case VisualYPosition.LineTop:
                case VisualYPosition.TextTop:
                    return VisualTop;
                case VisualYPosition.LineBottom:
                case VisualYPosition.TextBottom:
                    return VisualTop + Height;
                case VisualYPosition.Baseline:
                    return VisualTop + Height * 0.8;
                default:
                    return VisualTop + Height / 2;
            }
        }

        /// <summary>Visual column of an offset relative to the line start; inside a generated element the element's start.</summary>
        public int GetVisualColumn(int relativeTextOffset)
        {
            foreach (VisualLineElement element in elements)
            {
                if (relativeTextOffset < element.RelativeTextOffset + element.DocumentLength || element == elements.Last())
                {
                    if (element is VisualLineText)
                        return element.VisualColumn + Math.Min(Math.Max(0, relativeTextOffset - element.RelativeTextOffset), element.VisualLength);
                    return relativeTextOffset <= element.RelativeTextOffset ? element.VisualColumn : element.VisualColumn + element.VisualLength;
                }
            }
            return 0;
        }

        public int GetRelativeOffset(int visualColumn)
        {
            foreach (VisualLineElement element in elements)
            {
                if (visualColumn < element.VisualColumn + element.VisualLength)
                {
                    if (element is VisualLineText)
                        return element.RelativeTextOffset + Math.Max(0, visualColumn - element.VisualColumn);
                    return element.RelativeTextOffset;
                }
            }
            VisualLineElement last = elements.LastOrDefault();
            return last == null ? 0 : last.RelativeTextOffset + last.DocumentLength;
        }

        internal string GetDisplayText()
        {
            return string.Concat(elements.Select(e => e.GetText(Document, StartOffset)));
        }
    }

    public abstract partial class VisualLineElement
    {
        protected VisualLineElement(int visualLength, int documentLength)
        {
            VisualLength = visualLength;
            DocumentLength = documentLength;
        }

        public int VisualLength { get; private protected set; }
        public int DocumentLength { get; private protected set; }
        public int VisualColumn { get; internal set; }
        public int RelativeTextOffset { get; internal set; }

        /// <summary>The brush a colorizer gave this part of the line; null for the view's foreground.</summary>
        public Brush ForegroundBrush { get; set; }

        internal abstract string GetText(TextDocument document, int lineStartOffset);
    }

    /// <summary>Text taken from the document as it is.</summary>
    public partial class VisualLineText : VisualLineElement
    {
        public VisualLineText(int length) : base(length, length)
        {
        }

        internal VisualLineText SplitAt(int relativeOffset)
        {
            int left = relativeOffset - RelativeTextOffset;
            var right = new VisualLineText(DocumentLength - left) { RelativeTextOffset = relativeOffset, ForegroundBrush = ForegroundBrush };
            VisualLength = DocumentLength = left;
            return right;
        }

        internal override string GetText(TextDocument document, int lineStartOffset)
        {
            return document.GetText(lineStartOffset + RelativeTextOffset, DocumentLength);
        }
    }

    /// <summary>Shows the given text in place of <c>documentLength</c> characters of the document.</summary>
    public partial class FormattedTextElement : VisualLineElement
    {
        public FormattedTextElement(string text, int documentLength) : base(text?.Length ?? 0, documentLength)
        {
            Text = text ?? string.Empty;
        }

        public string Text { get; }

        internal override string GetText(TextDocument document, int lineStartOffset)
        {
            return Text;
        }
    }

    public abstract partial class VisualLineElementGenerator
    {
        protected ITextRunConstructionContext CurrentContext { get; private set; }

        public virtual void StartGeneration(ITextRunConstructionContext context)
        {
            CurrentContext = context ?? throw new ArgumentNullException(nameof(context));
        }

        public virtual void FinishGeneration()
        {
            CurrentContext = null;
        }

        /// <summary>The first offset at or after <paramref name="startOffset"/> where this generator makes an element, or -1.</summary>
        public abstract int GetFirstInterestedOffset(int startOffset);

        public abstract VisualLineElement ConstructElement(int offset);
    }

    /// <summary>Colours parts of each document line shown in a visual line.</summary>
    public abstract partial class DocumentColorizingTransformer : IVisualLineTransformer
    {
        IList<VisualLineElement> currentElements;

        protected ITextRunConstructionContext CurrentContext { get; private set; }

        public void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements)
        {
            CurrentContext = context;
            currentElements = elements;
            try
            {
                VisualLine visualLine = context.VisualLine;
                for (int n = visualLine.FirstDocumentLine.LineNumber; n <= visualLine.LastDocumentLine.LineNumber; n++)
                    ColorizeLine(context.Document.GetLineByNumber(n));
            }
            finally
            {
                CurrentContext = null;
                currentElements = null;
            }
        }

        protected abstract void ColorizeLine(DocumentLine line);

        /// <summary>Applies <paramref name="action"/> to the elements between two document offsets, splitting text at the ends.</summary>
        protected void ChangeLinePart(int startOffset, int endOffset, Action<VisualLineElement> action)
        {
            int lineStart = CurrentContext.VisualLine.StartOffset;
            int start = startOffset - lineStart, end = endOffset - lineStart;
            if (end <= start)
                return;
            for (int i = 0; i < currentElements.Count; i++)
            {
                VisualLineElement element = currentElements[i];
                int elementStart = element.RelativeTextOffset, elementEnd = elementStart + element.DocumentLength;
                if (elementEnd <= start || elementStart >= end)
                    continue;
                if (element is VisualLineText text)
                {
                    if (elementStart < start)
                    {
                        currentElements.Insert(i + 1, text.SplitAt(start));
                        continue;
                    }
                    if (elementEnd > end)
                        currentElements.Insert(i + 1, text.SplitAt(end));
                }
                action(element);
            }
        }
    }
}
