// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): the C# indentation strategy.
using System;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Indentation.CSharp
{
    /// <summary>
    /// Brace-counting indentation: a line gets the indentation of the nearest non-blank line above, one step
    /// more when that line opens more braces than it closes, and one step less when it starts with '}'.
    /// </summary>
    public partial class CSharpIndentationStrategy : DefaultIndentationStrategy
    {
        public CSharpIndentationStrategy()
        {
            IndentationString = "\t";
        }

        public CSharpIndentationStrategy(TextEditorOptions options)
        {
            IndentationString = options?.IndentationString ?? "\t";
        }

        public string IndentationString { get; set; }

        public override void IndentLine(TextDocument document, DocumentLine line)
        {
            DocumentLine above = line.PreviousLine;
            while (above != null && document.GetText(above).Trim().Length == 0)
                above = above.PreviousLine;
            string indentation = above == null ? string.Empty : document.GetText(TextUtilities.GetWhitespaceAfter(document, above.Offset));
            if (above != null)
            {
                string text = document.GetText(above);
                int balance = Count(text, '{') - Count(text, '}');
                if (balance > 0 || (balance == 0 && text.TrimStart().StartsWith("}") && text.TrimEnd().EndsWith("{")))
                    indentation += IndentationString;
            }
            ISegment current = TextUtilities.GetWhitespaceAfter(document, line.Offset);
            string rest = document.GetText(current.EndOffset, line.EndOffset - Math.Min(current.EndOffset, line.EndOffset));
            if (rest.StartsWith("}"))
                indentation = Unindent(indentation);
            document.Replace(current.Offset, Math.Min(current.Length, line.Length), indentation);
        }

        public override void IndentLines(TextDocument document, int beginLine, int endLine)
        {
            for (int n = beginLine; n <= endLine; n++)
                IndentLine(document, document.GetLineByNumber(n));
        }

        string Unindent(string indentation)
        {
            if (indentation.EndsWith(IndentationString))
                return indentation.Substring(0, indentation.Length - IndentationString.Length);
            return indentation.Length > 0 ? indentation.Substring(0, indentation.Length - 1) : indentation;
        }

        static int Count(string text, char c)
        {
            int n = 0;
            foreach (char ch in text)
                if (ch == c)
                    n++;
            return n;
        }
    }
}
