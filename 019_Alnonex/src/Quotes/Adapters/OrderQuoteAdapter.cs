using h5apiCharp;
using Alnonex.Framework.Communication;

namespace Quotes.Adapters
{
	/// <summary>
	///  行情聚合请求
	/// </summary>
	class OrderQuoteAdapter : INEEQZSOrderQuote
	{
		/// <summary>
		/// Every member reads through to this wrapped feed record on each call; nothing is cached,
		/// so values track the record's current state.
		/// </summary>
		private CH5INEEQZSOrderQuote quote;

		/// <summary>
		/// 构造函数
		/// </summary>
		internal OrderQuoteAdapter(CH5INEEQZSOrderQuote c)
		{
			// The null assignment is immediately overwritten, so the field ends up holding the
			// argument, which may itself be null.
			this.quote = null;
			quote = c;
		}

		#region 行情主接口
		/// <summary>
		///  行情数据更新时间（HH/mm/ss/xxx格式时间）（注：从聚合行情库请求不准确）
		/// </summary>
		public uint Timestamp => quote.GetTimestamp();

		/// <summary>
		/// 累计交易时间（从开盘收盘时间间隔）
		/// </summary>
		public int Times => quote.GetTimes();

		/// <summary>
		/// 行情时间秒
		/// </summary>
		public int Second => quote.GetSecond();

		/// <summary>
		/// 买方揭示记录数
		/// </summary>
		public int BidOrderCount => quote.GetBidOrderCount();

		/// <summary>
		/// 卖方揭示记录数
		/// </summary>
		public int OfferOrderCount => quote.GetOfferOrderCount();

		/// <summary>
		///  取得买方揭示记录
		/// </summary>
		/// <param name="index">揭示记录索引(0,1,2)</param>
		public NEEQZSOrder GetBidOrderInfo(int index)
		{
			// A null record from the feed yields null rather than an empty order, so callers must
			// check before use.
			CH5NEEQZSOrder c = quote.GetBidOrderInfo(index);
			if (c != null)
				return new NEEQZSOrder(c);
			return null;
		}

		/// <summary>
		///  取得卖方揭示记录
		/// </summary>
		/// <param name="index">揭示记录索引(0,1,2)</param>
		public NEEQZSOrder GetOfferOrderInfo(int index)
		{
			// Same rule as the bid side: a missing record returns null.
			CH5NEEQZSOrder c = quote.GetOfferOrderInfo(index);
			if (c != null)
				return new NEEQZSOrder(c);
			return null;
		}
	
		#endregion
	}
}
