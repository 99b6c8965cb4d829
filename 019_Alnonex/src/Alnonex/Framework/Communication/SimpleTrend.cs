/*
 * Wraps a native intraday trend series. GetTrend returns one unit and reports the series length
 * through a native pointer, and GetTrendByIndex fetches any single unit. GetTrendUnits combines
 * the two into one list, treating the unit from GetTrend as position 0.
 */
using System.Collections.Generic;
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class SimpleTrend : ISimpleTrend
    {

        private CH5ISimpleTrend mgrSimpleTrend = null;
        internal SimpleTrend(CH5ISimpleTrend simpleTrend)
        {
            this.mgrSimpleTrend = simpleTrend;
        }

        #region ISimpleTrend 成员

        public TrendUnit GetTrend(out int count)
        {
            // The count goes through a local because a local can be addressed with & directly,
            // whereas an out parameter would need pinning. count is set even when no unit comes
            // back.
            int out_count = 0;
            unsafe
            {
                CH5TrendUnit trendUnit = this.mgrSimpleTrend.GetTrend(&out_count);
                count = out_count;
                if (trendUnit != null)
                    return new TrendUnit(trendUnit);
                else
                    return null;
            }
        }

        public TrendUnit GetTrendByIndex(int index)
        {
            CH5TrendUnit trendUnit = this.mgrSimpleTrend.GetTrendByIndex(index);
            if (trendUnit != null)
            {
                return new TrendUnit(trendUnit);
            }
            else
                return null;
        }

        public List<TrendUnit> GetTrendUnits(out int count)
        {
            TrendUnit trendUnit = GetTrend(out count);
            // Index 0 comes from GetTrend and indexes 1 to count-1 come from GetTrendByIndex. Each
            // result is added unchecked, so the list always has count entries: a count of 4 gives
            // one GetTrend call, three indexed calls and four entries. A count of zero or less
            // gives null.
            if (count > 0)
            {
                List<TrendUnit> trendUnits = new List<TrendUnit>();
                trendUnits.Add(trendUnit);
                for (int i = 1; i < count; ++i)
                {
                    trendUnit = GetTrendByIndex(i);
                    trendUnits.Add(trendUnit);
                }
                return trendUnits;
            }
            else
                return null;
        }

        #endregion
    }
}
