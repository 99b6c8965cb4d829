/*
 * Two page-wise sources of paired quote snapshots for a comparison view. One serves nothing and
 * ignores edits. The other wraps a caller's list, pages it with Skip/Take, prepends additions and
 * removes pairs that match both quote codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    internal class EmptyQuoteComparisonDataProvider : IQuoteComparisonDataProvider
    {
        /// <summary>
        /// Never assigned, so TotalRecordCount always reports 0.
        /// </summary>
        private readonly int totalRecordCount;

        public int TotalRecordCount { get { return totalRecordCount; } }

        public Task<List<Tuple<QuoteSnapshot, QuoteSnapshot>>> GetData(int start, int count)
        {
            return Task.FromResult(new List<Tuple<QuoteSnapshot, QuoteSnapshot>>());
        }

        public void Add(Tuple<QuoteSnapshot, QuoteSnapshot> snapshot) { }

        public void Remove(Tuple<QuoteCode, QuoteCode> quoteCode) { }
    }

    internal class ListQuoteComparisonDataProvider : IQuoteComparisonDataProvider
    {
        private readonly List<Tuple<QuoteSnapshot, QuoteSnapshot>> snapshots;

        public int TotalRecordCount { get { return snapshots.Count; } }

        public ListQuoteComparisonDataProvider(List<Tuple<QuoteSnapshot, QuoteSnapshot>> list)
        {
            // Keeps the caller's list itself, so Add and Remove change that same list.
            snapshots = list;
        }

        public Task<List<Tuple<QuoteSnapshot, QuoteSnapshot>>> GetData(int start, int count)
        {
            // Example: with 25 pairs, start 20 and count 10 return the last 5; a start past the
            // end returns an empty list.
            return Task.FromResult(snapshots.Skip(start).Take(count).ToList());
        }

        public void Add(Tuple<QuoteSnapshot, QuoteSnapshot> snapshot)
        {
            // Newest pairs go first, which shifts every later pair down by one offset.
            snapshots.Insert(0, snapshot);
        }

        public void Remove(Tuple<QuoteCode, QuoteCode> quoteCode)
        {
            int index;
            // Matches ProdCode and Mic on both sides of the pair; only the first match is removed,
            // and no match leaves the list unchanged.
            index = snapshots.FindIndex(item => item.Item1.ProdCode == quoteCode.Item1.ProdCode
                && item.Item1.Mic == quoteCode.Item1.Mic && item.Item2.ProdCode == quoteCode.Item2.ProdCode
                && item.Item2.Mic == quoteCode.Item2.Mic);
            if (index == -1)
            {
                return;
            }
            snapshots.RemoveAt(index);
        }
    }
}
