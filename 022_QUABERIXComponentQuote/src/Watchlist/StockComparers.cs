using QUABERIX.Common.Models;
using System;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 导入个股去重: rows with the same code and mic are one stock (a row with no mic matches only
    /// rows with no mic).
    /// </summary>
    internal class StockComparer : IEqualityComparer<IndividualStock>
    {
        public bool Equals(IndividualStock x, IndividualStock y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.ProdCode == y.ProdCode && (x.Mic ?? string.Empty) == (y.Mic ?? string.Empty);
        }

        public int GetHashCode(IndividualStock obj)
        {
            return (obj.ProdCode ?? string.Empty).GetHashCode() ^ (obj.Mic ?? string.Empty).GetHashCode();
        }
    }

    /// <summary>
    /// 按市场代码排序快照 (ordinal, empty codes first)
    /// </summary>
    internal class CompareQuoteSnapshotByMarkCode : IComparer<QuoteSnapshot>
    {
        public static readonly CompareQuoteSnapshotByMarkCode Instance = new CompareQuoteSnapshotByMarkCode();

        public int Compare(QuoteSnapshot x, QuoteSnapshot y)
        {
            return string.CompareOrdinal(x?.MarketCode ?? string.Empty, y?.MarketCode ?? string.Empty);
        }
    }
}
