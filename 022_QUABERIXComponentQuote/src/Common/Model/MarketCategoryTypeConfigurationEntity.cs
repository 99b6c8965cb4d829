namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// The market categories the layouts (MarketCategory.xml, QuoteSnapshotLayout.xml,
    /// QuoteBoardLayout.xml) are keyed by.
    /// </summary>
    public partial class MarketCategoryTypeConfigurationEntity
    {
        public static MarketCategoryTypeConfigurationEntity Instance { get; } = new MarketCategoryTypeConfigurationEntity();

        /// <summary>Category of the layouts used when no other category matches.</summary>
        public string Default { get; set; } = "Default";
    }
}
