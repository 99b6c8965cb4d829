/*
 * Serializable pair of a count and a list of integer indexes.
 */
using System;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    [Serializable]
    public class MultiPeriodModel
    {
        public int Count { get; set; }

        public List<int> Indexes { get; set; }
    }
}
