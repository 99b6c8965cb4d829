/*
 * Serves pages of paired quote snapshots from an in-memory list. The constructor stores the
 * caller's list itself rather than a copy, so both sides see later changes. Add puts new pairs at
 * the front, GetData pages by skip and take, and Remove drops the first pair whose product codes
 * and MICs both match.
 */
namespace QuoteComparison
{
    using QUABERIX.Common.Models;
    using QUABERIX.Component.Quote;
    using System;
    using System.Collections.Generic;

    internal class QuoteComparisonDataProvider : IQuoteComparisonDataProvider
    {
        private readonly List<Tuple<QuoteSnapshot, QuoteSnapshot>> snapshots;

        public QuoteComparisonDataProvider(List<Tuple<QuoteSnapshot, QuoteSnapshot>> snapshots)
        {
            this.snapshots = snapshots;
        }

        public void Add(Tuple<QuoteSnapshot, QuoteSnapshot> snapshot)
        {
            // Inserting at index 0 puts the newest pair first on page zero and shifts every other
            // element along by one.
            this.snapshots.Insert(0, snapshot);
        }

#pragma warning disable 1998
        public async System.Threading.Tasks.Task<List<Tuple<QuoteSnapshot, QuoteSnapshot>>> GetData(int start, int count)
        {
            // Completes synchronously. A start past the end gives an empty list, and the last page
            // may hold fewer than count items.
            return System.Linq.Enumerable.ToList<Tuple<QuoteSnapshot, QuoteSnapshot>>(System.Linq.Enumerable.Take<Tuple<QuoteSnapshot, QuoteSnapshot>>(System.Linq.Enumerable.Skip<Tuple<QuoteSnapshot, QuoteSnapshot>>(this.snapshots, start), count));
        }
#pragma warning restore 1998

        public void Remove(Tuple<QuoteCode, QuoteCode> quoteCode)
        {
            int index = this.snapshots.FindIndex(snapshot => snapshot.Item1.ProdCode == quoteCode.Item1.ProdCode && snapshot.Item1.Mic == quoteCode.Item1.Mic && snapshot.Item2.ProdCode == quoteCode.Item2.ProdCode && snapshot.Item2.Mic == quoteCode.Item2.Mic);
            // FindIndex returns -1 when nothing matches, so an unknown pair is ignored; only the
            // first match is removed even if duplicates exist.
            if (index != -1) this.snapshots.RemoveAt(index);
        }

        // Properties
        public int TotalRecordCount => this.snapshots.Count;
    }
}
