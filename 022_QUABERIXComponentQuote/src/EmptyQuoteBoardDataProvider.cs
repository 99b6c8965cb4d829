/*
 * Acts as a quote board data source that holds nothing: the count is always zero, every page
 * request returns a new empty list, and adds and removes are ignored.
 */
namespace QUABERIX.Component.Quote
{
    using QUABERIX.Common.Models;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class EmptyQuoteBoardDataProvider : IQuoteBoardDataProvider
    {
        private readonly int totalRecordCount = 0;

        public int TotalRecordCount
        {
            get { return this.totalRecordCount; }
        }

        public async Task<List<QuoteSnapshot>> GetData(int start, int count)
        {
            return new List<QuoteSnapshot>();
        }

        public void Add(QuoteSnapshot snapshot)
        {

        }

        public void Remove(QuoteCode quoteCode)
        {

        }
    }
}
