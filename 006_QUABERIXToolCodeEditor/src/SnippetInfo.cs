/*
 * Holds a snippet tag, the full snippet text and a position in that text, all set once.
 */
namespace QUABERIX.Tool.CodeEditor
{
    public class SnippetInfo
    {
        public readonly string Tag, SnippetText;
        public readonly int Position;
        public SnippetInfo(string tag, string snippetText, int position)
        {
            Tag = tag;
            SnippetText = snippetText;
            Position = position;
        }
    }
}
