// Stands in for AvalonEdit (ICSharpCode.AvalonEdit): a search match as a document segment.
using System.Text.RegularExpressions;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Search
{
    public partial class SearchResult : TextSegment
    {
        public Match Data { get; set; }
    }
}
