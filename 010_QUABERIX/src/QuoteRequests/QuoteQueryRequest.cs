/*
 * Mutable set of parameters for a quote query, covering codes and markets, a search keyword,
 * requested fields, paging, sorting and scope, with an Equals override that compares requests by
 * value rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;
using QUABERIX.QuoteAdapter.H5SdkImpl.Common;

namespace QuoteRequests
{
    internal class QuoteQueryRequest
    {
        private System.Collections.Generic.IList<QUABERIX.Common.Models.QuoteCode> prodCode;
        private System.Collections.Generic.IList<string> marketCodes;
        private string keyword;
        private long token;
        private System.Collections.Generic.IList<string> fieldNames;
        private int pageIndex;
        private int pageSize;
        private QUABERIX.Common.Models.SortType sort;
        private bool includeDelisted;
        private int scope;

        public System.Collections.Generic.IList<QUABERIX.Common.Models.QuoteCode> ProdCode
        {
            get { return prodCode; }
            set { prodCode = value; }
        }

        public System.Collections.Generic.IList<string> MarketCodes
        {
            get { return marketCodes; }
            set { marketCodes = value; }
        }

        public string Keyword
        {
            get { return keyword; }
            set { keyword = value; }
        }

        public long Token
        {
            get { return token; }
            set { token = value; }
        }

        public System.Collections.Generic.IList<string> FieldNames
        {
            get { return fieldNames; }
            set { fieldNames = value; }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }

        public QUABERIX.Common.Models.SortType Sort
        {
            get { return sort; }
            set { sort = value; }
        }

        public bool IncludeDelisted
        {
            get { return includeDelisted; }
            set { includeDelisted = value; }
        }

        public int Scope
        {
            get { return scope; }
            set { scope = value; }
        }

        public override bool Equals(object obj)
        {
            // A null or unrelated object returns false; an instance of a subclass passes this
            // check.
            if (!(obj is QuoteQueryRequest))
            {
                return false;
            }
            // The cast cannot yield null here because the type check above already passed.
            QuoteQueryRequest other = obj as QuoteQueryRequest;
            // Keyword uses ordinal string equality and the scalars compare by value; the three
            // lists must match element by element in the same order, using each element's Equals,
            // and a null list on either side makes SequenceEqual throw ArgumentNullException. Sort
            // and IncludeDelisted are not compared, so requests differing only in them are equal.
            return Keyword == other.Keyword
                && Token == other.Token
                && PageIndex == other.PageIndex
                && PageSize == other.PageSize
                && ProdCode.SequenceEqual(other.ProdCode)
                && MarketCodes.SequenceEqual(other.MarketCodes)
                && FieldNames.SequenceEqual(other.FieldNames)
                && Scope == other.Scope;
        }
    }
}
