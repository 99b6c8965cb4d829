/*
 * Orders quote snapshots by market, using a fixed rank table for known markets, then by product
 * code within the same market. The static constructor builds the table and the single shared
 * instance before first use, and Instance returns that shared comparer. Markets missing from the
 * table sort after all known ones and are ordered among themselves by market code string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnonex.H5.SDK;
using QUABERIX.Common.Models;

namespace QuoteOrdering
{
    class QuoteSnapshotComparer : IComparer<QUABERIX.Common.Models.QuoteSnapshot>
    {
        static Dictionary<string, int> marketOrder;
        static readonly QuoteSnapshotComparer instance;
        public static QuoteSnapshotComparer Instance() => instance;
        static QuoteSnapshotComparer()
        {
            instance = new QuoteSnapshotComparer();
            marketOrder = new Dictionary<string, int>();
            // This entry gets -1, so it ranks before the others at 0 through 17. Because every
            // rank is distinct, equal ranks imply the same market.
            marketOrder.Add(LookupStrings.StringTable.GetString(11802), -1);
            marketOrder.Add(LookupStrings.StringTable.GetString(16856), 0);
            marketOrder.Add(LookupStrings.StringTable.GetString(16880), 1);
            marketOrder.Add(LookupStrings.StringTable.GetString(16904), 2);
            marketOrder.Add(LookupStrings.StringTable.GetString(16924), 3);
            marketOrder.Add(LookupStrings.StringTable.GetString(16944), 4);
            marketOrder.Add(LookupStrings.StringTable.GetString(16964), 5);
            marketOrder.Add(LookupStrings.StringTable.GetString(16984), 6);
            marketOrder.Add(LookupStrings.StringTable.GetString(17002), 7);
            marketOrder.Add(LookupStrings.StringTable.GetString(17020), 8);
            marketOrder.Add(LookupStrings.StringTable.GetString(17036), 9);
            marketOrder.Add(LookupStrings.StringTable.GetString(17052), 10);
            marketOrder.Add(LookupStrings.StringTable.GetString(17082), 11);
            marketOrder.Add(LookupStrings.StringTable.GetString(17110), 12);
            marketOrder.Add(LookupStrings.StringTable.GetString(17134), 13);
            marketOrder.Add(LookupStrings.StringTable.GetString(17160), 14);
            marketOrder.Add(LookupStrings.StringTable.GetString(17186), 15);
            marketOrder.Add(LookupStrings.StringTable.GetString(17212), 16);
            marketOrder.Add(LookupStrings.StringTable.GetString(17238), 17);
        }
        public int Compare(QUABERIX.Common.Models.QuoteSnapshot left, QUABERIX.Common.Models.QuoteSnapshot right)
        {
            // int.MinValue marks a market that is not in the table; it is never a real rank. Each
            // snapshot is cast to QuoteCode to read MarketCode, and a null MarketCode makes
            // ContainsKey throw ArgumentNullException.
            var leftOrder = marketOrder.ContainsKey(((QUABERIX.Common.Models.QuoteCode)left).MarketCode) ? marketOrder[((QUABERIX.Common.Models.QuoteCode)left).MarketCode] : int.MinValue;
              var rightOrder = marketOrder.ContainsKey(((QUABERIX.Common.Models.QuoteCode)right).MarketCode) ? marketOrder[((QUABERIX.Common.Models.QuoteCode)right).MarketCode] : int.MinValue;

            // When both markets are unknown, their codes are compared as culture-sensitive
            // strings. When only one is unknown, it goes last: unknown versus rank 3 returns 1.
            if (leftOrder == int.MinValue && rightOrder == int.MinValue) return ((QUABERIX.Common.Models.QuoteCode)left).MarketCode.CompareTo(((QUABERIX.Common.Models.QuoteCode)right).MarketCode);
            if (leftOrder == int.MinValue) return 1;
            if (rightOrder == int.MinValue) return -1;
            // Known markets compare by rank, so rank 2 against rank 5 returns -1.
            if (leftOrder > rightOrder) return 1;
            if (leftOrder < rightOrder) return -1;
            // At this point both snapshots share a market, so the product code decides. Equal
            // codes return 0.
            return ((QUABERIX.Common.Models.QuoteCode)left).ProdCode.CompareTo(((QUABERIX.Common.Models.QuoteCode)right).ProdCode);
        }
    }
}
