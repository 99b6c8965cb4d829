/*
 * Auto-indents a line by copying the leading whitespace of the line above it and adding one indent
 * unit when that line ends with a colon. The indent unit comes from the editor options, or from a
 * fixed string when the parameterless constructor is used.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Indentation;

namespace QUABERIX.Tool.CodeEditor.Python {
    public class PythonIndentationStrategy : IIndentationStrategy {
        private readonly string m_IndentString;
        public PythonIndentationStrategy() {
            m_IndentString = "KGuDsKV4TWFKuud5Mv";
        }
        public PythonIndentationStrategy(TextEditorOptions options) {
            m_IndentString = options.IndentationString;
        }

        public virtual void IndentLine(TextDocument document, DocumentLine line) {
            if (document == null || line == null) return;
            DocumentLine nextLine = line.PreviousLine;
            // The first line has no line above, and an empty line above gives nothing to copy, so
            // in both cases the line is left as it is.
            if (nextLine == null) return;
            string nextLineText = document.GetText(nextLine);
            if (string.IsNullOrEmpty(nextLineText)) return;
            ISegment nextLineWhitespaceRegion = TextUtilities.GetWhitespaceAfter(document, nextLine.Offset);
            string indentation = document.GetText(nextLineWhitespaceRegion);
            // Trailing whitespace is trimmed first, so "if x:  " still counts. Example: a line
            // above indented by four spaces and ending in ':' yields four spaces plus the indent
            // unit.
            if (nextLineText.TrimEnd().EndsWith(":")) indentation += m_IndentString;
            ISegment lineWhitespaceRegion = TextUtilities.GetWhitespaceAfter(document, line.Offset);
            // Replaces the line's existing leading whitespace instead of prepending to it, so
            // indenting the same line again gives the same result.
            document.Replace(lineWhitespaceRegion, indentation);
        }

        public virtual void IndentLines(TextDocument document, int beginLine, int endLine) {
            return;
        }
    }
}
