/*
 * Keeps one shared registry of the trade markers on each chart and passes every add or remove on
 * to the chart itself, so the registry and the chart stay in step. A chart gets an entry on its
 * first add and loses it when its last marker is removed or it is cleared, so callers should use
 * these methods rather than the chart directly.
 */
using System.Collections.Generic;
using System.Linq;
using ModulusFE;

namespace QUABERIX.Component.Quote
{
	public class QuoteChartTradeMarker
	{
		/// <summary>
		/// A plain Dictionary with no locking, shared by every caller of these static methods and
		/// keyed by chart instance.
		/// </summary>
		private static readonly Dictionary<ITradeMarkerDisplayChart, List<TradeMarker>> chartMarkers = new Dictionary<ITradeMarkerDisplayChart, List<TradeMarker>>();

		public static void AddTradeMarker(ITradeMarkerDisplayChart chart, TradeMarker tradeMarker)
		{
			if (!chartMarkers.ContainsKey(chart))
			{
				chartMarkers.Add(chart, new List<TradeMarker>());
			}
			// Duplicates are detected by Id, so adding the same marker again does nothing and the
			// chart is not called a second time.
			if (chartMarkers[chart].Any((TradeMarker item) => item.Id == tradeMarker.Id))
			{
				return;
			}
			chartMarkers[chart].Add(tradeMarker);
			chart.AddTradeMarker(tradeMarker);
		}

		public static void RemoveTradeMarker(ITradeMarkerDisplayChart chart, TradeMarker tradeMarker)
		{
			// Matching here is by reference, because TradeMarker does not override Equals, unlike
			// the Id check used when adding.
			if (chartMarkers.ContainsKey(chart) && chartMarkers[chart].Contains(tradeMarker))
			{
				chart.RemoveTradeMarker(tradeMarker);
				chartMarkers[chart].Remove(tradeMarker);
				if (chartMarkers[chart].Count == 0)
				{
					chartMarkers.Remove(chart);
				}
			}
		}

		public static void ClearTradeMarker(ITradeMarkerDisplayChart chart)
		{
			if (chartMarkers.ContainsKey(chart))
			{
				foreach (TradeMarker item in chartMarkers[chart])
				{
					chart.RemoveTradeMarker(item);
				}
				chartMarkers[chart].Clear();
				chartMarkers.Remove(chart);
			}
		}

		public static bool ContainTradeMarker(ITradeMarkerDisplayChart chart, string id)
		{
			if (!chartMarkers.ContainsKey(chart))
			{
				return false;
			}
			// A marker is found only when the given string matches the default hyphenated
			// lowercase Guid.ToString() form.
			return chartMarkers[chart].Any((TradeMarker item) => item.Id.ToString() == id);
		}

		internal static SymbolType ToSymbolType(TradeMarkerType tradeMarkerType)
		{
			// Any type not listed in the switch falls back to MarketAlert, the same symbol as
			// FilledBuyOrder.
			SymbolType result = SymbolType.MarketAlert;
			switch (tradeMarkerType)
			{
			case TradeMarkerType.FilledBuyOrder:
				result = SymbolType.MarketAlert;
				break;
			case TradeMarkerType.FilledSellOrder:
				result = SymbolType.MarketAlert1;
				break;
			case TradeMarkerType.UnfilledBuyOrder:
				result = SymbolType.StockPriceAlert;
				break;
			case TradeMarkerType.UnfilledSellOrder:
				result = SymbolType.IndicatorCondition;
				break;
			}
			return result;
		}
	}
}
