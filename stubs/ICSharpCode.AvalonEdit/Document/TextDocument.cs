// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): the document, holding its text and lines.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ICSharpCode.AvalonEdit.Document
{
    public partial class TextDocument : IDocument
    {
        string text = string.Empty;
        readonly List<DocumentLine> lines = new List<DocumentLine>();

        public TextDocument() : this(string.Empty)
        {
        }

        public TextDocument(string initialText)
        {
            text = initialText ?? string.Empty;
            RebuildLines();
        }

        public event EventHandler<DocumentChangeEventArgs> Changing;
        public event EventHandler<DocumentChangeEventArgs> Changed;
        public event EventHandler TextChanged;

        public string Text
        {
            get { return text; }
            set { Replace(0, text.Length, value ?? string.Empty); }
        }

        public int TextLength => text.Length;
        public int LineCount => lines.Count;
        public IList<DocumentLine> Lines => new ReadOnlyCollection<DocumentLine>(lines);

        public char GetCharAt(int offset)
        {
            return text[offset];
        }

        public string GetText(int offset, int length)
        {
            VerifyRange(offset, length);
            return text.Substring(offset, length);
        }

        public string GetText(ISegment segment)
        {
            if (segment == null)
                throw new ArgumentNullException(nameof(segment));
            return GetText(segment.Offset, segment.Length);
        }

        public DocumentLine GetLineByNumber(int number)
        {
            if (number < 1 || number > lines.Count)
                throw new ArgumentOutOfRangeException(nameof(number), number, "Value must be between 1 and " + lines.Count);
            return lines[number - 1];
        }

        public DocumentLine GetLineByOffset(int offset)
        {
            if (offset < 0 || offset > text.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, "0 <= offset <= " + text.Length);
            int lo = 0, hi = lines.Count - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (lines[mid].Offset <= offset)
                    lo = mid;
                else
                    hi = mid - 1;
            }
            return lines[lo];
        }

        /// <summary>Offset of a 1-based line and column; a column past the line's end gives the line's end.</summary>
        public int GetOffset(int line, int column)
        {
            DocumentLine docLine = GetLineByNumber(line);
            if (column <= 0)
                return docLine.Offset;
            if (column > docLine.Length)
                return docLine.EndOffset;
            return docLine.Offset + column - 1;
        }

        public int GetOffset(TextLocation location)
        {
            return GetOffset(location.Line, location.Column);
        }

        public TextLocation GetLocation(int offset)
        {
            DocumentLine line = GetLineByOffset(offset);
            return new TextLocation(line.LineNumber, offset - line.Offset + 1);
        }

        public void Insert(int offset, string text)
        {
            Replace(offset, 0, text);
        }

        public void Remove(int offset, int length)
        {
            Replace(offset, length, string.Empty);
        }

        public void Remove(ISegment segment)
        {
            Replace(segment.Offset, segment.Length, string.Empty);
        }

        public void Replace(ISegment segment, string text)
        {
            if (segment == null)
                throw new ArgumentNullException(nameof(segment));
            Replace(segment.Offset, segment.Length, text);
        }

        public void Replace(int offset, int length, string newText)
        {
            VerifyRange(offset, length);
            newText = newText ?? string.Empty;
            var args = new DocumentChangeEventArgs(offset, text.Substring(offset, length), newText);
            Changing?.Invoke(this, args);
            text = text.Substring(0, offset) + newText + text.Substring(offset + length);
            RebuildLines();
            Changed?.Invoke(this, args);
            TextChanged?.Invoke(this, EventArgs.Empty);
        }

        IDocumentLine IDocument.GetLineByNumber(int lineNumber) => GetLineByNumber(lineNumber);
        IDocumentLine IDocument.GetLineByOffset(int offset) => GetLineByOffset(offset);

        void VerifyRange(int offset, int length)
        {
            if (offset < 0 || offset > text.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, "0 <= offset <= " + text.Length);
            if (length < 0 || offset + length > text.Length)
                throw new ArgumentOutOfRangeException(nameof(length), length, "0 <= length, offset+length <= " + text.Length);
        }

        /// <summary>Splits the text at "\r\n", "\r" and "\n", as AvalonEdit does.</summary>
        void RebuildLines()
        {
            lines.Clear();
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\r' || c == '\n')
                {
                    int delimiter = c == '\r' && i + 1 < text.Length && text[i + 1] == '\n' ? 2 : 1;
                    lines.Add(new DocumentLine(this, lines.Count + 1, start, i - start, delimiter));
                    i += delimiter - 1;
                    start = i + 1;
                }
            }
            lines.Add(new DocumentLine(this, lines.Count + 1, start, text.Length - start, 0));
        }
    }

    public sealed partial class DocumentLine : IDocumentLine
    {
        readonly TextDocument document;

        internal DocumentLine(TextDocument document, int lineNumber, int offset, int length, int delimiterLength)
        {
            this.document = document;
            LineNumber = lineNumber;
            Offset = offset;
            Length = length;
            DelimiterLength = delimiterLength;
        }

        public int LineNumber { get; }
        public int Offset { get; }
        public int Length { get; }
        public int DelimiterLength { get; }
        public int EndOffset => Offset + Length;
        public int TotalLength => Length + DelimiterLength;

        public DocumentLine PreviousLine => LineNumber > 1 && LineNumber - 1 <= document.LineCount ? document.GetLineByNumber(LineNumber - 1) : null;
        public DocumentLine NextLine => LineNumber < document.LineCount ? document.GetLineByNumber(LineNumber + 1) : null;

        public override string ToString() => $"[DocumentLine Number={LineNumber} Offset={Offset} Length={Length}]";
    }
}
