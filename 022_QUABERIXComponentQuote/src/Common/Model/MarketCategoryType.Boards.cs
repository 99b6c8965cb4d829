namespace QUABERIX.Component.Quote.Common.Model
{
    public partial class MarketCategoryTypeConfigurationEntity
    {
        /// <summary>Category of the option boards (期权).</summary>
        public string Option { get; set; } = "Option";

        /// <summary>Category of the index boards.</summary>
        public string INDEX { get; set; } = "INDEX";

        /// <summary>Category of the generic market index boards (fund groups reuse it).</summary>
        public string MarketGenericIndex { get; set; } = "MarketGenericIndex";

        /// <summary>Category of the HS industry (block) ranking board.</summary>
        public string HSCPJ { get; set; } = "HSCPJ";
    }

    public partial class MarketCategoryType
    {
        public static MarketCategoryType Option = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.Option };

        public static MarketCategoryType INDEX = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.INDEX };

        public static MarketCategoryType MarketGenericIndex = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.MarketGenericIndex };

        public static MarketCategoryType HSCPJ = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.HSCPJ };
    }
}
