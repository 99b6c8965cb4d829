using System;
using QUABERIX.Component.Quote.Common.Model;

namespace QUABERIX.Component.Quote
{
    // Data the host hands to the quote controls through the handlers of QuoteHandlers.cs.

    /// <summary>
    /// 公告/资讯
    /// </summary>
    public class AnnouncementModel
    {
        public DateTime Time { get; set; }

        public string Source { get; set; }

        public string Title { get; set; }

        public string URL { get; set; }

        /// <summary>Text shown in the list.</summary>
        public string Name { get; set; }

        public InformationType Type { get; set; }
    }

    /// <summary>
    /// 舆情
    /// </summary>
    public class PublicSentimentModel
    {
        public DateTime Time { get; set; }

        /// <summary>Date shown in the list.</summary>
        public string Date { get; set; }

        public string Title { get; set; }

        public string URL { get; set; }

        public SentimentType Type { get; set; }

        public SentimentInfluence Influence { get; set; }

        public int Level { get; set; }
    }

    /// <summary>分红送配</summary>
    public class PayoutModel
    {
    }

    /// <summary>持仓</summary>
    public class HoldPositionModel
    {
    }

    /// <summary>成交</summary>
    public class TransactionModel
    {
    }

    /// <summary>到期收益率</summary>
    public class YTMModel
    {
    }

    /// <summary>自定义快照字段</summary>
    public class QuoteSnapShotModel
    {
    }
}
