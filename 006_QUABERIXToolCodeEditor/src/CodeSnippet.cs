using ICSharpCode.AvalonEdit.Snippets;
using System.Text.RegularExpressions;

namespace QUABERIX.Tool.CodeEditor
{
    /// <summary>
    /// 代码片段。In Text, "${tag}" marks a place the snippet element provider fills ("${cursor}" the caret,
    /// "${selection}" the selected text); other tags are inserted as their name.
    /// </summary>
    public class CodeSnippet
    {
        private static readonly Regex TagPattern = new Regex(@"\$\{([^\}]*)\}");

        public string Name { get; set; }
        public string Description { get; set; }
        public string Text { get; set; }
        public string Keyword { get; set; }

        public Snippet CreateAvalonEditSnippet()
        {
            var snippet = new Snippet();
            string text = Text ?? string.Empty;
            int position = 0;
            foreach (Match match in TagPattern.Matches(text))
            {
                if (match.Index > position)
                {
                    snippet.Elements.Add(new SnippetTextElement { Text = text.Substring(position, match.Index - position) });
                }
                string tag = match.Groups[1].Value;
                var element = DefaultSnippetElementProvider.Instance.GetElement(new SnippetInfo(tag, text, match.Index));
                snippet.Elements.Add(element ?? new SnippetTextElement { Text = tag });
                position = match.Index + match.Length;
            }
            if (position < text.Length)
            {
                snippet.Elements.Add(new SnippetTextElement { Text = text.Substring(position) });
            }
            return snippet;
        }
    }
}
