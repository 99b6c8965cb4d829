// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): segments that follow the document's edits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ICSharpCode.AvalonEdit.Document
{
    public partial class TextSegment : ISegment
    {
        int length;

        public int StartOffset { get; set; }

        public int Length
        {
            get { return length; }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "Length must not be negative");
                length = value;
            }
        }

        public int EndOffset
        {
            get { return StartOffset + Length; }
            set { Length = value - StartOffset; }
        }

        int ISegment.Offset => StartOffset;
    }

    /// <summary>
    /// Segments kept in start order. Connected to a document, an insertion at a segment's start
    /// goes before it and one at its end stays outside it.
    /// </summary>
    public sealed partial class TextSegmentCollection<T> : ICollection<T> where T : TextSegment
    {
        readonly List<T> segments = new List<T>();

        public TextSegmentCollection()
        {
        }

        public TextSegmentCollection(TextDocument textDocument)
        {
            if (textDocument == null)
                throw new ArgumentNullException(nameof(textDocument));
            textDocument.Changed += (s, e) => UpdateOffsets(e);
        }

        public int Count => segments.Count;
        public bool IsReadOnly => false;

        public void UpdateOffsets(DocumentChangeEventArgs change)
        {
            foreach (T segment in segments)
            {
                int start = change.GetNewOffset(segment.StartOffset, true);
                int end = change.GetNewOffset(segment.EndOffset, false);
                segment.StartOffset = start;
                segment.Length = Math.Max(0, end - start);
            }
        }

        public ReadOnlyCollection<T> FindOverlappingSegments(int offset, int length)
        {
            int end = offset + length;
            return segments.Where(s => s.StartOffset <= end && s.EndOffset >= offset).OrderBy(s => s.StartOffset).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<T> FindOverlappingSegments(ISegment segment)
        {
            return FindOverlappingSegments(segment.Offset, segment.Length);
        }

        public ReadOnlyCollection<T> FindSegmentsContaining(int offset)
        {
            return segments.Where(s => s.StartOffset <= offset && offset <= s.EndOffset).OrderBy(s => s.StartOffset).ToList().AsReadOnly();
        }

        public void Add(T item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            segments.Add(item);
        }

        public bool Remove(T item) => segments.Remove(item);
        public void Clear() => segments.Clear();
        public bool Contains(T item) => segments.Contains(item);
        public void CopyTo(T[] array, int arrayIndex) => segments.OrderBy(s => s.StartOffset).ToList().CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => segments.OrderBy(s => s.StartOffset).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
