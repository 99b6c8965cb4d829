using System;
using System.Linq;
using HighlightColors;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Classification;
using Microsoft.CodeAnalysis.Text;

namespace QUABERIX.Tool.CodeEditor.CSharp
{
    /// <summary>
    /// Colours each editor line from Roslyn's classification of the workspace document, which
    /// holds the same text as the editor.
    /// </summary>
    internal sealed class CsharpCodeHighlighter : IHighlighter
    {
        private readonly ICSharpCode.AvalonEdit.Document.TextDocument _Document;
        private readonly Func<Document> _GetDocument;

        public CsharpCodeHighlighter(ICSharpCode.AvalonEdit.Document.TextDocument document, Func<Document> getDocument)
        {
            _Document = document;
            _GetDocument = getDocument;
        }

        public IDocument Document
        {
            get { return _Document; }
        }

        /// <summary>
        /// A line past the end of the workspace text (not yet updated) gets no sections.
        /// </summary>
        public HighlightedLine HighlightLine(int lineNumber)
        {
            var line = _Document.GetLineByNumber(lineNumber);
            var highlighted = new HighlightedLine(_Document, line);
            var document = _GetDocument();
            if (document == null)
                return highlighted;
            var text = document.GetTextAsync().Result;
            int end = Math.Min(line.EndOffset, text.Length);
            if (line.Offset >= end)
                return highlighted;
            var spans = Classifier.GetClassifiedSpansAsync(document, TextSpan.FromBounds(line.Offset, end)).Result;
            // Additive names (such as "static symbol") overlap the span they add to, and sections
            // must not overlap.
            int last = line.Offset;
            foreach (var span in spans.Where(s => !ClassificationTypeNames.AdditiveTypeNames.Contains(s.ClassificationType)).OrderBy(s => s.TextSpan.Start))
            {
                int start = Math.Max(span.TextSpan.Start, last);
                int stop = Math.Min(span.TextSpan.End, end);
                if (stop <= start)
                    continue;
                highlighted.Sections.Add(new HighlightedSection { Offset = start, Length = stop - start, Color = HighlightPalette.GetHighlightColor(span.ClassificationType) });
                last = stop;
            }
            return highlighted;
        }
    }
}
