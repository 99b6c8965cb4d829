// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): segments, text sources and locations.
using System;

namespace ICSharpCode.AvalonEdit.Document
{
    public partial interface ISegment
    {
        int Offset { get; }
        int Length { get; }
        int EndOffset { get; }
    }

    public partial interface ITextSource
    {
        string Text { get; }
        int TextLength { get; }
        char GetCharAt(int offset);
        string GetText(int offset, int length);
        string GetText(ISegment segment);
    }

    public partial interface IDocumentLine : ISegment
    {
        int LineNumber { get; }
        int TotalLength { get; }
        int DelimiterLength { get; }
    }

    public partial interface IDocument : ITextSource
    {
        int LineCount { get; }
        IDocumentLine GetLineByNumber(int lineNumber);
        IDocumentLine GetLineByOffset(int offset);
        int GetOffset(int line, int column);
        TextLocation GetLocation(int offset);
        void Insert(int offset, string text);
        void Remove(int offset, int length);
        void Replace(int offset, int length, string newText);
    }

    public partial struct SimpleSegment : ISegment
    {
        public SimpleSegment(int offset, int length)
        {
            Offset = offset;
            Length = length;
        }

        public int Offset { get; }
        public int Length { get; }
        public int EndOffset => Offset + Length;
    }

    /// <summary>A 1-based line and column.</summary>
    public partial struct TextLocation : IComparable<TextLocation>, IEquatable<TextLocation>
    {
        public static readonly TextLocation Empty = new TextLocation(0, 0);

        public TextLocation(int line, int column)
        {
            Line = line;
            Column = column;
        }

        public int Line { get; }
        public int Column { get; }
        public bool IsEmpty => Line <= 0;

        public int CompareTo(TextLocation other)
        {
            return Line != other.Line ? Line.CompareTo(other.Line) : Column.CompareTo(other.Column);
        }

        public bool Equals(TextLocation other) => Line == other.Line && Column == other.Column;
        public override bool Equals(object obj) => obj is TextLocation l && Equals(l);
        public override int GetHashCode() => Line * 397 ^ Column;
        public override string ToString() => $"(Line {Line}, Col {Column})";
    }

    public partial class DocumentChangeEventArgs : EventArgs
    {
        public DocumentChangeEventArgs(int offset, string removedText, string insertedText)
        {
            Offset = offset;
            RemovedText = removedText ?? string.Empty;
            InsertedText = insertedText ?? string.Empty;
        }

        public int Offset { get; }
        public string RemovedText { get; }
        public string InsertedText { get; }
        public int RemovalLength => RemovedText.Length;
        public int InsertionLength => InsertedText.Length;

        /// <summary>Where an offset of the old text lies after the change; offsets inside the removed
        /// text move to the end of the insertion when <paramref name="afterInsertion"/> is set, else to its start.</summary>
        public int GetNewOffset(int offset, bool afterInsertion)
        {
            if (offset < Offset)
                return offset;
            if (offset > Offset + RemovalLength)
                return offset + InsertionLength - RemovalLength;
            if (offset == Offset + RemovalLength && RemovalLength > 0)
                return Offset + InsertionLength;
            return afterInsertion ? Offset + InsertionLength : Offset;
        }
    }

    public static partial class TextUtilities
    {
        /// <summary>The run of spaces and tabs that starts at <paramref name="offset"/>.</summary>
        public static ISegment GetWhitespaceAfter(ITextSource textSource, int offset)
        {
            int end = offset;
            while (end < textSource.TextLength && IsSpaceOrTab(textSource.GetCharAt(end)))
                end++;
            return new SimpleSegment(offset, end - offset);
        }

        /// <summary>The run of spaces and tabs that ends at <paramref name="offset"/>.</summary>
        public static ISegment GetWhitespaceBefore(ITextSource textSource, int offset)
        {
            int start = offset;
            while (start > 0 && IsSpaceOrTab(textSource.GetCharAt(start - 1)))
                start--;
            return new SimpleSegment(start, offset - start);
        }

        public static ISegment GetLeadingWhitespace(TextDocument document, DocumentLine documentLine)
        {
            ISegment segment = GetWhitespaceAfter(document, documentLine.Offset);
            return new SimpleSegment(segment.Offset, Math.Min(segment.Length, documentLine.Length));
        }

        static bool IsSpaceOrTab(char c) => c == ' ' || c == '\t';
    }
}
