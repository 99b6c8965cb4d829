namespace CommonDataInterfaceCenter.Model
{
    public enum QEventType
    {
        /// <summary>
        /// Put the code into the quote list.
        /// </summary>
        PublishToQuotelist,

        /// <summary>
        /// Fill the order panel with the code and its prices.
        /// </summary>
        ON_UCF_OPTION_PRICE_SET
    }

    /// <summary>
    /// A code a screen sends to the other screens, with its prices.
    /// </summary>
    public class QuoteEvents
    {
        public QEventType CEvent { get; set; }

        public string Code { get; set; }

        public string ExchangeType { get; set; }

        public double EntrustPrice { get; set; }

        public double BuyPrice { get; set; }

        public double SalePrice { get; set; }
    }
}
