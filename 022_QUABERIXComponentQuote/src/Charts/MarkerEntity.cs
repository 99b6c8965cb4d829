using System;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// A period marked on the K-line chart (法定节假日, 处置提示 or a manual mark): its dates, whether
    /// it shows, its height (FontTag, 1 to 100) and colours.
    /// </summary>
    public class MarkerEntity
    {
        public DateTime? DateStart { get; set; }

        public DateTime? DateEnd { get; set; }

        /// <summary>The configured span (used when the quote service gives none).</summary>
        public DateTime? SpanDateStart { get; set; }

        public DateTime? SpanDateEnd { get; set; }

        /// <summary>Drawn by the chart itself once the span has ended.</summary>
        public bool IsAutoBtn { get; set; }

        public bool IsShow { get; set; }

        public double FontTag { get; set; } = 1;

        public MarkerColor OtherColor { get; set; } = new MarkerColor();
    }

    /// <summary>
    /// Background and text colour of a marker.
    /// </summary>
    public class MarkerColor
    {
        public Brush Background { get; set; } = Brushes.Gray;

        public Brush Forground { get; set; } = Brushes.White;
    }
}
