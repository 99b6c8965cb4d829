using System.Collections.Generic;
using QUABERIX.Adapter.Quote;
using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Quote.Tests
{
    /// <summary>
    /// A quote source the adapter loads from a config the tests write; its answers name the class that gave them.
    /// </summary>
    public class RecordingQuoteBase : VirtualQuoteBase
    {
        public override IList<BlockInfo> GetStockBlock(QuoteCode code)
        {
            return new List<BlockInfo> { new BlockInfo { BlockCode = code.ProdCode, BlockName = GetType().Name } };
        }

        public override int SubscribeNewBondTransHQ(IList<QuoteCode> products, object targetObj, SubscribeType subType = SubscribeType.Add)
        {
            return GetType().Name.Length;
        }

        public void Publish(QuoteSnapshot snapshot)
        {
            RaiseOnPublished(this, snapshot);
        }
    }

    public class OtherQuoteBase : RecordingQuoteBase
    {
    }
}
