/*
 * Pages quote snapshots out of a list passed in at construction and edits that same list in place,
 * so Add and Remove also change the caller's list.
 */
namespace QUABERIX.Component.Quote
{
    using QUABERIX.Common.Models;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class FixedQuoteBoardDataProvider : IQuoteBoardDataProvider
    {
        private readonly List<QuoteSnapshot> products;

        public FixedQuoteBoardDataProvider(List<QuoteSnapshot> products)
        {
            this.products = products;
        }
        public int TotalRecordCount
        {
            get { return this.products.Count; }
        }

        public async Task<List<QuoteSnapshot>> GetData(int start, int count)
        {
            // A start past the end yields an empty list; with 5 items, start 3 and count 10
            // returns items 3 and 4.
            return this.products.Skip(start).Take(count).ToList();
        }

        public void Add(QuoteSnapshot snapshot)
        {
            this.products.Insert(0, snapshot);
        }

        public void Remove(QuoteCode quoteCode)
        {
            // Matches on both ProdCode and Mic; only the first match is removed, and a code with
            // no match is ignored.
            int index = this.products.FindIndex(a => a.ProdCode == quoteCode.ProdCode && a.Mic == quoteCode.Mic);
            if (index == -1)
            {
                return;
            }
            this.products.RemoveAt(index);
        }
    }
}
