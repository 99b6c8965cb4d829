namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// One indicator of the chart's indicator list (saved as attributes of an Item element).
    /// </summary>
    public class IndicatorModel
    {
        public IndicatorModel()
        {
        }

        public IndicatorModel(string indicatorName, string description, bool isTopPanel)
        {
            IndicatorName = indicatorName;
            Description = description;
            IsTopPanel = isTopPanel;
        }

        /// <summary>指标名称</summary>
        public string IndicatorName { get; set; }

        /// <summary>指标名称 (as the K-line chart's lists name it)</summary>
        public string Name
        {
            get { return IndicatorName; }
            set { IndicatorName = value; }
        }

        /// <summary>指标名称 (as the K-line chart's panel lists name it)</summary>
        public string IndicatorsName
        {
            get { return IndicatorName; }
            set { IndicatorName = value; }
        }

        /// <summary>指标描述</summary>
        public string Description { get; set; }

        /// <summary>true: drawn on the main (price) panel.</summary>
        public bool IsTopPanel { get; set; }
    }
}
