using ICSharpCode.AvalonEdit.Document;
using System.Windows.Media;

namespace QUABERIX.Tool.CodeEditor.Controls
{
    /// <summary>
    /// Represents a highlighted error inside the text editor. Colored squiggly lines and tooltip.
    /// </summary>
    public class ErrorTextMarker : TextSegment
    {
        private readonly string _errorMessage;
        private readonly Color _markerColor;

        /// <summary>
        /// An error marker inside the document
        /// </summary>
        /// <param name="startOffset">Starting offset of the marker</param>
        /// <param name="length">Length of the error</param>
        /// <param name="message">Error message (string)</param>
        /// <param name="markerColor">Color of the error marker. For example, Colors.Red</param>
        public ErrorTextMarker(int startOffset, int length, string message, Color markerColor)
        {
            // With start 10 and length 5 the marker covers offsets 10 to 14. As a TextSegment, it
            // moves with edits once placed in a TextSegmentCollection.
            this.StartOffset = startOffset;
            this.Length = length;

            _errorMessage = message;
            _markerColor = markerColor;
        }

        /// <summary>
        /// The error message
        /// </summary>
        public string Message
        {
            get { return _errorMessage; }
        }

        public Color MarkerColor { get { return _markerColor; } }
    }
}
