namespace QUABERIX.Component.Quote.Common.Model
{
    public partial class MarketCategoryTypeConfigurationEntity
    {
        /// <summary>Category of the bond layouts (债券).</summary>
        public string Bond { get; set; } = "Bond";

        /// <summary>Category of the Hong Kong layouts (港股).</summary>
        public string HK { get; set; } = "HK";

        /// <summary>Category of the US full-market indexes (美股指数全场).</summary>
        public string USZhiShuQuanChang { get; set; } = "USZhiShuQuanChang";
    }

    public partial class MarketCategoryType
    {
        public static MarketCategoryType Bond = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.Bond };

        public static MarketCategoryType HK = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.HK };

        public static MarketCategoryType USZhiShuQuanChang = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.USZhiShuQuanChang };
    }
}
