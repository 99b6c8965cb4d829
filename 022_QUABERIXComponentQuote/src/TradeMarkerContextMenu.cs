/*
 * Pairs a context menu header text with a handler that receives a TradeMarker; both are fixed at
 * construction.
 */
using System;

namespace QUABERIX.Component.Quote
{
	public class TradeMarkerContextMenu
	{
		private readonly string header;

		private readonly Action<TradeMarker> handler;

		public string Header => header;

		public Action<TradeMarker> Handler => handler;

		public TradeMarkerContextMenu(string header, Action<TradeMarker> handler)
		{
			this.header = header;
			this.handler = handler;
		}
	}
}
