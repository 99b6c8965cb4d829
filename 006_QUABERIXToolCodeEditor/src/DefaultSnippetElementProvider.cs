/*
 * Maps snippet placeholder tags to AvalonEdit snippet elements through one shared instance. A
 * "selection" tag becomes a selection element indented to match its line, a "cursor" tag becomes a
 * caret element, and any other tag yields null.
 */
using System;

namespace QUABERIX.Tool.CodeEditor
{
    public class DefaultSnippetElementProvider : ISnippetElementProvider
    {
        static readonly DefaultSnippetElementProvider instance;
        public static DefaultSnippetElementProvider Instance { get { return instance; } }
        static DefaultSnippetElementProvider()
        {
            instance = new DefaultSnippetElementProvider();
        }

        /// <summary>
        /// Tags compare case-insensitively. The caret element gets the true flag only when the
        /// snippet text also contains a ${selection} placeholder.
        /// </summary>
        public ICSharpCode.AvalonEdit.Snippets.SnippetElement GetElement(SnippetInfo snippetInfo)
        {
            if("selection".Equals(snippetInfo.Tag, StringComparison.OrdinalIgnoreCase))
            {
                return new ICSharpCode.AvalonEdit.Snippets.SnippetSelectionElement() { Indentation = GetLinePrefix(snippetInfo.SnippetText, snippetInfo.Position).Length };
            }
            if("cursor".Equals(snippetInfo.Tag, StringComparison.OrdinalIgnoreCase))
            {
                if(snippetInfo.SnippetText.IndexOf("${selection}", StringComparison.OrdinalIgnoreCase)>=0)
                {
                    return new ICSharpCode.AvalonEdit.Snippets.SnippetCaretElement(true);
                }
                return new ICSharpCode.AvalonEdit.Snippets.SnippetCaretElement();
            }

            return null;
        }
        /// <summary>
        /// Returns the text from the line start up to position; with no earlier line break,
        /// LastIndexOfAny gives -1, so the start is 0. Example: "ab\n  x" at 5 gives "  ".
        /// </summary>
        private static string GetLinePrefix(string text, int position)
        {
            var lineStart = text.LastIndexOfAny(new char[] { '\r', '\n' }, position) + 1;
            return text.Substring(lineStart, position - lineStart);
        }
    }
}
