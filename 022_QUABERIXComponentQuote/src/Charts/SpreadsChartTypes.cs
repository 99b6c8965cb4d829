using System;
using System.Windows.Media;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// One point of a spread line: the series it belongs to, its time and value.
    /// </summary>
    public class SpreadsInfo
    {
        public string Name { get; set; }

        public DateTime DateTime { get; set; }

        public double? Value { get; set; }
    }

    /// <summary>
    /// One bar of a spread K-line series.
    /// </summary>
    public class SpreadsKLineInfo
    {
        public string Name { get; set; }

        public DateTime DateTime { get; set; }

        public decimal OpenPrice { get; set; }

        public decimal HighPrice { get; set; }

        public decimal LowPrice { get; set; }

        public decimal ClosePrice { get; set; }
    }

    /// <summary>
    /// A spread series shown on a chart: its name, line colour and whether its check box shows.
    /// </summary>
    public class SpreadSeries
    {
        public string Name { get; set; }

        public Color LineColor { get; set; }

        public bool CheckBoxVisible { get; set; }
    }
}
