using System.Collections.Generic;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// Cursor, selection, scroll and fold state of a strategy's text, kept in the strategy's CodeExtend as JSON.
    /// int.MinValue marks a state never captured.
    /// </summary>
    public class TextAreStatus
    {
        public int SelectionStart { get; set; } = int.MinValue;

        public int SelectionLength { get; set; } = int.MinValue;

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        public List<bool> IsFoldedSource { get; set; }
    }
}
