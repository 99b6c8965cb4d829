using System;
using System.Collections.Generic;
using System.Linq;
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

    /// <summary>
    /// A quote source whose sort-group answer holds one snapshot for each product code it was asked for, its
    /// market code naming the class that answered.
    /// </summary>
    public class SortGroupQuoteBase : RecordingQuoteBase
    {
        public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null)
        {
            return prodGrp.Select(c => new QuoteSnapshot { ProdCode = c.ProdCode, MarketCode = GetType().Name }).ToList();
        }
    }

    public class HongKongSortGroupQuoteBase : SortGroupQuoteBase
    {
    }

    /// <summary>
    /// A quote source whose sort-group request fails.
    /// </summary>
    public class FailingSortGroupQuoteBase : RecordingQuoteBase
    {
        public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> prodGrp, IList<string> marketGrp, SpecialMarker specialMarker, string sortFieldName, IList<string> returnFieldNames,
            int startIndex = 0, int count = 100, SortType sortType = SortType.DESC, Action<IList<QuoteSnapshot>> callback = null)
        {
            throw new InvalidOperationException("quote server gone");
        }
    }
}
