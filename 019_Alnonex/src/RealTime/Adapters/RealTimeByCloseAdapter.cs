/*
 * Exposes a wrapped native real-time-by-close object through IRealTimeByClose, forwarding the time
 * read and wrapping each returned native quote or bid/offer object in a matching adapter, or
 * returning null when the native call returns null.
 */
using h5apiCharp;
using Alnonex.Framework.Communication;

namespace RealTime.Adapters
{
	/// <summary>
	/// 实时成交数据实现
	/// </summary>
	class RealTimeByCloseAdapter: IRealTimeByClose
	{
		private CH5IRealTimeByClose realTimeByClose;

		/// <summary>
		/// 构造函数
		/// </summary>
		internal RealTimeByCloseAdapter(CH5IRealTimeByClose c)
		{
			this.realTimeByClose = null;
			realTimeByClose = c;
		}

		#region 实时成交数据接口

		/// <summary>
		/// 实时成交时间（HH/mm/ss/xxx格式时间）（注：从聚合行情库请求不准确）
		/// </summary>
		public uint RealTime => realTimeByClose.GetRealTime();

		/// <summary>
		/// 股票现价实时信息
		/// </summary>
		public ISimpleQuote GetSimpleQuoteInfo()
		{
			CH5ISimpleQuote c = realTimeByClose.GetSimpleQuoteInfo();
			// A null native result stays null, so callers must check before use.
			if (c != null)
				return new global::SimpleQuoteAdapter(c);
			return null;
		}

		/// <summary>
		/// 买卖盘实时信息
		/// </summary>
		public IBidOffer GetBidOffer()
		{
			CH5IBidOffer c = realTimeByClose.GetBidOffer();
			if (c != null)
				return new global::BidOfferAdapter(c);
			return null;
		}
		#endregion
	}
}
