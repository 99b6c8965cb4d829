namespace QUABERIX.Component.Quote.Common.Model
{
    public partial class MarketCategoryTypeConfigurationEntity
    {
        /// <summary>Category of the CFETS interbank bonds (银行间债券).</summary>
        public string CfesInterbank { get; set; } = "CfesInterbank";

        /// <summary>Category of the spot markets (现货).</summary>
        public string Spot { get; set; } = "Spot";
    }

    public partial class MarketCategoryType
    {
        public static MarketCategoryType CfesInterbank = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.CfesInterbank };

        public static MarketCategoryType Spot = new MarketCategoryType { Type = MarketCategoryTypeConfigurationEntity.Instance.Spot };
    }
}
