// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): indentation strategies.
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Indentation
{
    public partial interface IIndentationStrategy
    {
        void IndentLine(TextDocument document, DocumentLine line);
        void IndentLines(TextDocument document, int beginLine, int endLine);
    }

    /// <summary>Gives a line the leading whitespace of the line above.</summary>
    public partial class DefaultIndentationStrategy : IIndentationStrategy
    {
        public virtual void IndentLine(TextDocument document, DocumentLine line)
        {
            DocumentLine previousLine = line.PreviousLine;
            if (previousLine == null)
                return;
            ISegment indentation = TextUtilities.GetWhitespaceAfter(document, previousLine.Offset);
            string indentationString = document.GetText(indentation);
            ISegment current = TextUtilities.GetWhitespaceAfter(document, line.Offset);
            document.Replace(current.Offset, current.Length, indentationString);
        }

        public virtual void IndentLines(TextDocument document, int beginLine, int endLine)
        {
        }
    }
}
