/*
 * Message object whose only payload is the QuoteCode it carries.
 */
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class QuaberixQuoteF10Message
    {
        public QuoteCode QuoteCode { get; set; }
    }
}
