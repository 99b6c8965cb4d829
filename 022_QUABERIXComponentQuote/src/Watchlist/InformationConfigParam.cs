using QUABERIX.Component.Quote.Common.Model;
using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 资讯页签配置: one tab of QuaberixQuoteInformation
    /// </summary>
    public class InformationConfigParam
    {
        /// <summary>页签标题</summary>
        public string Header { get; set; }

        /// <summary>资讯类型</summary>
        public InformationType TypeName { get; set; }

        /// <summary>查询天数</summary>
        public int DayCount { get; set; } = 30;

        /// <summary>是否显示</summary>
        public Visibility Visibility { get; set; } = Visibility.Visible;
    }

    /// <summary>
    /// 舆情页签配置: one tab of QuaberixQuotePublicSentimentList
    /// </summary>
    public class PublicSentimentConfigParam
    {
        public enum PublicSentimentVisibility
        {
            Visible = 0,
            Hidden = 1,
        }

        /// <summary>页签标题</summary>
        public string Header { get; set; }

        /// <summary>舆情类型</summary>
        public SentimentType TypeName { get; set; }

        /// <summary>查询天数</summary>
        public int DayCount { get; set; } = 30;

        /// <summary>是否显示</summary>
        public PublicSentimentVisibility Visibility { get; set; }
    }
}
