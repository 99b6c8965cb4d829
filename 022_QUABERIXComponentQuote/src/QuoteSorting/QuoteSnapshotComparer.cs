/*
 * Orders quote snapshots by a fixed market ranking, then by product code. Each snapshot is cast to
 * QuoteCode and its MarketCode is looked up in a static table, falling back to its Mic; a hit
 * gives a rank from 1 to 79. Ranked snapshots come first in ascending rank, with ties broken by
 * ProdCode, and unranked ones go last, ordered among themselves by MarketCode. The table is filled
 * once in the static constructor and only read afterwards, so every call sees the same ranking.
 */
namespace QuoteSorting
{
    using QUABERIX.Common.Models;
    using System;
    using System.Collections.Generic;

    internal class QuoteSnapshotComparer : IComparer<QuoteSnapshot>
    {
        /// <summary>
        /// Maps market keys to ranks, where a lower rank sorts earlier. After the static
        /// constructor only Compare reads it.
        /// </summary>
        private static Dictionary<string, int> marketOrder;

        // Methods
        static QuoteSnapshotComparer()
        {
            // Ranks follow the listed order from 1 to 79, and every rank value is distinct. Keys
            // are matched exactly with the dictionary's default ordinal comparison, so a code
            // written in any other form gets no rank.
            marketOrder = new Dictionary<string, int> {
                { "!000303030!", 1 },
                { "!000303089!", 2 },
                { "!000303167!", 3 },
                { "!000303169!", 4 },
                { "!000303342!", 5 },
                { "!000303512!", 6 },
                { "!000303822!", 7 },
                { "!000305050!", 8 },
                { "!000306120!", 9 },
                { "!000306162!", 10 },
                { "!000306376!", 11 },
                { "!000306768!", 12 },
                { "!000306772!", 13 },
                { "!000307138!", 14 },
                { "!000307636!", 15 },
                { "!000308538!", 16 },
                { "!000309421!", 17 },
                { "!000309859!", 18 },
                { "!000312406!", 19 },
                { "!000314785!", 20 },
                { "!000402030!", 21 },
                { "!000402089!", 22 },
                { "!000402167!", 23 },
                { "!000402169!", 24 },
                { "!000402312!", 25 },
                { "!000403254!", 26 },
                { "!000403840!", 27 },
                { "!000403878!", 28 },
                { "!000403926!", 29 },
                { "!000506256!", 30 },
                { "!000506369!", 31 },
                { "!000506640!", 32 },
                { "!000506800!", 33 },
                { "!000606093!", 34 },
                { "!000606120!", 35 },
                { "!000606164!", 36 },
                { "!000606768!", 37 },
                { "!000606777!", 38 },
                { "!000607339!", 39 },
                { "!000607615!", 40 },
                { "!000608059!", 41 },
                { "!000610126!", 42 },
                { "!000611506!", 43 },
                { "!000611724!", 44 },
                { "!000612303!", 45 },
                { "!000602089!", 46 },
                { "!000602167!", 47 },
                { "!000602169!", 48 },
                { "!000602234!", 49 },
                { "!000602253!", 50 },
                { "!000602268!", 51 },
                { "!000602292!", 52 },
                { "!000602312!", 53 },
                { "!000602320!", 54 },
                { "!000602326!", 55 },
                { "!000602332!", 56 },
                { "!000602340!", 57 },
                { "!000602373!", 58 },
                { "!000602376!", 59 },
                { "!000902340!", 60 },
                { "!000902326!", 61 },
                { "!000902167!", 62 },
                { "!000902268!", 63 },
                { "!000902312!", 64 },
                { "!000902373!", 65 },
                { "!000902376!", 66 },
                { "!000902332!", 67 },
                { "!000902366!", 68 },
                { "!000902090!", 69 },
                { "!000902169!", 70 },
                { "!000902252!", 71 },
                { "!000902122!", 72 },
                { "!000902019!", 73 },
                { "!000902253!", 74 },
                { "!000902089!", 75 },
                { "!000902476!", 76 },
                { "!000902471!", 77 },
                { "!000902382!", 78 },
                { "!000902353!", 79 }
            };
        }

        /// <summary>
        /// The comparer holds no instance state, so the shared Instance can be reused for every
        /// sort.
        /// </summary>
        public QuoteSnapshotComparer() { }

        public int Compare(QuoteSnapshot x, QuoteSnapshot y)
        {
            // MarketCode is tried before Mic, and int.MinValue marks "no rank". Example: if x's
            // MarketCode has rank 3 and its Mic has rank 1, rankX is 3 because the Mic is never
            // consulted.
            int rankX = marketOrder.ContainsKey(((QuoteCode)x).MarketCode) ? marketOrder[((QuoteCode)x).MarketCode] : (marketOrder.ContainsKey(((QuoteCode)x).Mic) ? marketOrder[((QuoteCode)x).Mic] : int.MinValue);
            int rankY = marketOrder.ContainsKey(((QuoteCode)y).MarketCode) ? marketOrder[((QuoteCode)y).MarketCode] : (marketOrder.ContainsKey(((QuoteCode)y).Mic) ? marketOrder[((QuoteCode)y).Mic] : int.MinValue);
            // When neither snapshot is ranked, the order falls back to string.CompareTo on
            // MarketCode, which is culture-sensitive.
            if (rankX == int.MinValue && rankY == int.MinValue)
            {
                return ((QuoteCode)x).MarketCode.CompareTo(((QuoteCode)y).MarketCode);
            }
            // An unranked snapshot sorts after every ranked one, so int.MinValue means last here
            // even though it is the smallest int.
            if (rankX == int.MinValue)
            {
                return 1;
            }
            if (rankY == int.MinValue)
            {
                return -1;
            }
            // Example: ranks 2 and 5 return -1, so the rank-2 snapshot comes first.
            if (rankX > rankY)
            {
                return 1;
            }
            if (rankX < rankY)
            {
                return -1;
            }
            // Equal ranks can only come from the same key, because rank values are distinct, so
            // the tie is broken by ProdCode.
            return ((QuoteCode)x).ProdCode.CompareTo(((QuoteCode)y).ProdCode);
        }

        // Properties
        public static QuoteSnapshotComparer Instance { get; } = new QuoteSnapshotComparer();
    }
}
