/*
 * Serializable pair of QuoteSnapshot lists, one of rise leaders, one of fall leaders.
 */
using System.Collections.Generic;
using System;

namespace QUABERIX.Common.Models
{
    [Serializable]
    public class RiseFallLeader
    {
        public IList<QuoteSnapshot> RiseLeaders { get; set; }
        public IList<QuoteSnapshot> FallLeaders { get; set; }
    }
}
