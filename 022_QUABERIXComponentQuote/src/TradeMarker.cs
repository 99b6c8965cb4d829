/*
 * Holds the fixed description of one chart marker: its type, time, price, on-screen offset,
 * tooltip and context menu entries. Each instance gets a new Guid, so two markers built from the
 * same values are still distinct to the registry's Id check.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ModulusFE.LineStudies;

namespace QUABERIX.Component.Quote
{
	public class TradeMarker
	{
		private readonly Guid id;

		private readonly TradeMarkerType tradeMarkerType;

		private readonly DateTime dateTime;

		private readonly double price;

		private readonly Point offset;

		private readonly string toolTip;

		/// <summary>
		/// The reference is fixed but the list is not, so callers add menu entries after
		/// construction.
		/// </summary>
		private readonly List<TradeMarkerContextMenu> contextMenuList;

		private ImageObject markerImage;

		public Guid Id => id;

		public TradeMarkerType TradeMarkerType => tradeMarkerType;

		public DateTime DateTime => dateTime;

		public double Price => price;

		public Point Offset => offset;

		public string ToolTip => toolTip;

		public List<TradeMarkerContextMenu> ContextMenuList => contextMenuList;

		/// <summary>
		/// This is the only state that can change after construction, and only code in this
		/// assembly can set it.
		/// </summary>
		internal ImageObject MarkerImage
		{
			get
			{
				return markerImage;
			}
			set
			{
				markerImage = value;
			}
		}

		public TradeMarker(TradeMarkerType tradeMarkerType, DateTime dateTime, double price, Point offset, string toolTip = "")
		{
			id = Guid.NewGuid();
			contextMenuList = new List<TradeMarkerContextMenu>();
			this.tradeMarkerType = tradeMarkerType;
			this.price = price;
			this.offset = offset;
			this.dateTime = dateTime;
			this.toolTip = toolTip;
		}

		/// <summary>
		/// A four-argument call binds here and not to the overload above, because C# prefers the
		/// candidate that needs no default arguments, so ToolTip stays null instead of empty.
		/// </summary>
		public TradeMarker(TradeMarkerType tradeMarkerType, DateTime dateTime, double price, Point offset)
		{
			id = Guid.NewGuid();
			contextMenuList = new List<TradeMarkerContextMenu>();
			this.tradeMarkerType = tradeMarkerType;
			this.price = price;
			this.offset = offset;
			this.dateTime = dateTime;
		}
	}
}
