/*
 * Holds four XML-serializable lists of market blocks, each with its own item element name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote.Common.Model
{
    [System.Serializable]
	public class NoneIndicatorMarkets
	{
		public NoneIndicatorMarkets()
		{
			// Starting every list empty lets callers add items at once without null checks.
			this.NoneAmountMarkets = new List<NoneIndicatorMarketBlock>();
			this.NoneBalanceMarkets = new List<NoneIndicatorMarketBlock>();
			this.NoneTurnoverRatioMarkets = new List<NoneIndicatorMarketBlock>();
			this.HasBlockMarkets = new List<NoneIndicatorMarketBlock>();
		}

		/// <summary>
		/// The array element takes the property's name, while each item inside is written as
		/// NoneAmountMarket.
		/// </summary>
		[XmlArrayItem("NoneAmountMarket")]
		public List<NoneIndicatorMarketBlock> NoneAmountMarkets { get; set; }

		[XmlArrayItem("NoneBalanceMarket")]
		public List<NoneIndicatorMarketBlock> NoneBalanceMarkets { get; set; }

		[XmlArrayItem("NoneTurnoverRatioMarket")]
		public List<NoneIndicatorMarketBlock> NoneTurnoverRatioMarkets { get; set; }

		/// <summary>
		/// Items here are written as BlockMarket, not after the property's name.
		/// </summary>
		[XmlArrayItem("BlockMarket")]
		public List<NoneIndicatorMarketBlock> HasBlockMarkets { get; set; }

	}
}
