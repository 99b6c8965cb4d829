using System;
using System.Collections.Generic;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.Common.Comparer
{
    /// <summary>
    /// Orders contracts by code (ordinal), then by exchange, for the code suggestion lists.
    /// </summary>
    public class CodeComparer : IComparer<RspQryHQSnapshot>
    {
        public int Compare(RspQryHQSnapshot x, RspQryHQSnapshot y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            int c = string.CompareOrdinal(x.Code, y.Code);
            return c != 0 ? c : string.CompareOrdinal(x.ExchangeType, y.ExchangeType);
        }
    }
}
