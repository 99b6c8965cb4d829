/*
 * Trend units are read either as one unit with count returned as out, by index, or as a list with
 * an out count.
 */
namespace Alnonex.Framework.Communication
{
    using System.Collections.Generic;

    public interface ISimpleTrend
    {
        TrendUnit GetTrend(out int count);
        TrendUnit GetTrendByIndex(int index);
        List<TrendUnit> GetTrendUnits(out int count);
    }
}
