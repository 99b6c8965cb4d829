using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Quote
{
    public partial class QuoteAdapter
    {
        /// <summary>
        /// Publishes a snapshot made on the client (the simulate-trade tool) as if a quote source had sent it:
        /// every OnPublished subscriber of its product receives it.
        /// </summary>
        public void PushSnapshot(object sender, QuoteSnapshot snapshot)
        {
            QuoteAdapter_OnPublished(sender, snapshot);
        }
    }
}
