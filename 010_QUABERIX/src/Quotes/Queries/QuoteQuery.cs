/*
 * Holds the parameters of a quote search: a keyword, exchange and market filters, product codes,
 * offset and paging, sort settings and a result cap. It also defines value equality over them.
 * Equals compares the keyword, offset, page size, page index and max count directly, and compares
 * the three lists element by element in order.
 */
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace Quotes.Queries
{
    internal class QuoteQuery
    {
        private IList<string> exchanges;
        private string keyword;
        private long offset;
        private IList<string> markets;
        private int pageSize;
        private int pageIndex;
        private SortType sort;
        private bool descending;
        private int maxCount;

        /// <summary>
        /// Unlike the other values, this is a public auto-property rather than a field behind
        /// Get/Set methods, but Equals still compares it.
        /// </summary>
        public IList<QuoteCode> ProdCode { get; set; }

        public IList<string> GetExchanges()
        {
            return exchanges;
        }

        public void SetExchanges(IList<string> value)
        {
            exchanges = value;
        }

        public string GetKeyword()
        {
            return keyword;
        }

        public void SetKeyword(string value)
        {
            keyword = value;
        }

        public long GetOffset()
        {
            return offset;
        }

        public void SetOffset(long value)
        {
            offset = value;
        }

        public IList<string> GetMarkets()
        {
            return markets;
        }

        public void SetMarkets(IList<string> value)
        {
            markets = value;
        }

        public int GetPageSize()
        {
            return pageSize;
        }

        public void SetPageSize(int value)
        {
            pageSize = value;
        }

        public int GetPageIndex()
        {
            return pageIndex;
        }

        public void SetPageIndex(int value)
        {
            pageIndex = value;
        }

        /// <summary>
        /// 排序方式
        /// </summary>
        public SortType GetSort()
        {
            return sort;
        }

        public void SetSort(SortType value)
        {
            sort = value;
        }

        public bool GetDescending()
        {
            return descending;
        }

        public void SetDescending(bool value)
        {
            descending = value;
        }

        public int GetMaxCount()
        {
            return maxCount;
        }

        public void SetMaxCount(int value)
        {
            maxCount = value;
        }

        /// <summary>
        /// Two null lists are equal, and a null list never equals a non-null one. Otherwise both
        /// lists need the same length and equal elements at each position under the element type's
        /// default equality, so [A,B] and [B,A] differ.
        /// </summary>
        private static bool SeqEqual<T>(IEnumerable<T> a, IEnumerable<T> b)
        {
            if (a == null || b == null) return a == b;
            return a.SequenceEqual(b);
        }

        public override bool Equals(object obj)
        {
            // The is-check also rejects null, so the cast below cannot produce null.
            if (!(obj is QuoteQuery)) return false;

            QuoteQuery other = obj as QuoteQuery;

            // Keyword uses ordinal string equality, so "abc" and "ABC" differ, and null equals
            // only null. ProdCode items are compared with QuoteCode's own Equals.
            return this.GetKeyword() == other.GetKeyword() &&
                this.GetOffset() == other.GetOffset() &&
                this.GetPageSize() == other.GetPageSize() &&
                this.GetPageIndex() == other.GetPageIndex() &&
                SeqEqual(this.ProdCode, other.ProdCode) &&
                SeqEqual(this.GetExchanges(), other.GetExchanges()) &&
                SeqEqual(this.GetMarkets(), other.GetMarkets()) &&
                this.GetMaxCount() == other.GetMaxCount();           
        }
    }
}
