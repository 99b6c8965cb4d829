/*
 * Adapts a native simple-trend source, wrapping each native trend unit in a TrendUnit and
 * collecting them into a list by count and index.
 */
using System.Collections.Generic;
using h5apiCharp;
using Alnonex.Framework.Communication;

namespace TrendAdapters
{
	internal class SimpleTrendAdapter : ISimpleTrend
	{
		internal SimpleTrendAdapter(CH5ISimpleTrend cH5ISimpleTrend)
		{
			this.simpleTrend = cH5ISimpleTrend;
		}

		public unsafe TrendUnit GetTrend(out int trenduCnt)
		{
			int num = 0;
			// The native call writes the unit count through the address of the local; the count is
			// reported even when no unit comes back and null is returned.
			CH5TrendUnit trend = this.simpleTrend.GetTrend(&num);
			trenduCnt = num;
			if (trend != null)
			{
				return new TrendUnit(trend);
			}
			return null;
		}

		public TrendUnit GetTrendByIndex(int index)
		{
			CH5TrendUnit trendByIndex = this.simpleTrend.GetTrendByIndex(index);
			if (trendByIndex != null)
			{
				return new TrendUnit(trendByIndex);
			}
			return null;
		}

		public List<TrendUnit> GetTrendUnits(out int trenduCnt)
		{
			// The first unit comes from GetTrend and the rest from GetTrendByIndex; for a count of
			// 3 that is GetTrend plus indices 1 and 2. A count of zero or less returns null, and
			// null units are added as entries.
			TrendUnit trend = this.GetTrend(out trenduCnt);
			if (trenduCnt > 0)
			{
				List<TrendUnit> list = new List<TrendUnit>();
				list.Add(trend);
				for (int i = 1; i < trenduCnt; i++)
				{
					trend = this.GetTrendByIndex(i);
					list.Add(trend);
				}
				return list;
			}
			return null;
		}

		private CH5ISimpleTrend simpleTrend;
	}
}
