/*
 * Holds Code, MarketCode, Name and Text strings, with no logic or validation.
 */
namespace QUABERIX.Component.Quote
{
    public class UnderlyingItem
    {
        public string Code { get; set; }

        public string MarketCode { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }
    }
}
