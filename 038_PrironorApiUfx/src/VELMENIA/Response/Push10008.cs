/*
 * Turns a pushed market-data snapshot, delivered as one delimited string, into a
 * UfxRspQryHQSnapshot. Parser reads that string from the unpacker, splits it on the control
 * character held in PartionFlag and pads it to a fixed length. It then copies each position into
 * the snapshot and derives the price change, change rate, average price and timestamp. The first
 * bid and offer levels also fill the top-of-book fields, and four more levels on each side are
 * appended after them. Each call replaces the snapshot that Quota returns, so Quota is null until
 * Parser has run once.
 */
namespace Prironor.Api.Ufx.VELMENIA.Response
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.Response;
	using Prironor.Api.Ufx.T2Conn;
	using System;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	public class Push10008 : IApiRsp
	{
		/// <summary>
		/// Field separator for the pushed string. The static constructor sets it once and every
		/// Parser call reads it.
		/// </summary>
		private static char PartionFlag;

		/// <summary>
		/// Backing field for Quota. Parser replaces it with a new object, so a caller holding an
		/// earlier snapshot is not affected by later calls.
		/// </summary>
		private UfxRspQryHQSnapshot quota;

		public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int RequestID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// 行情快照
		/// </summary>
		public UfxRspQryHQSnapshot Quota { [MethodImpl(MethodImplOptions.NoInlining)] get { return this.quota; } }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// If the field is absent, the empty fallback splits into a single empty entry and is
			// padded like any short message. Index 0 and indices 40 to 45 are never read below.
			var split = new List<string>(unPacker.GetStr("à", "").Split(PartionFlag));
			// Short messages are padded to 46 entries so that every fixed index below exists. A
			// missing field then parses as -1 rather than throwing, and a missing order-book volume
			// as 0.
			if (split.Count < 46)
			{
				for (var i = split.Count; i < 46; i++)
				{
					split.Add(i == 11 || i == 13 || (i > 24 && i < 40 && i % 2 == 1) ? "0" : "-1");
				}
			}
			var i1 = 0;
			double d1 = 0;
			this.quota = new UfxRspQryHQSnapshot();
			// A failed TryParse leaves the out variable at 0. A malformed entry therefore becomes
			// 0, while a padded entry becomes -1.
			int.TryParse(split[1], out i1);
			this.Quota.UpdateTime = i1;
			this.Quota.ExchangeType = split[2];
			this.Quota.Code = split[3];
			double.TryParse(split[4], out d1);
			this.Quota.PrevSettlement = d1; //昨结
			double.TryParse(split[5], out d1);
			this.Quota.PreClosePx = d1; //昨收
			double.TryParse(split[6], out d1);
			// Convert.ToInt32 rounds to the nearest integer, sending halves to the even value, and
			// throws OverflowException outside the int range. The (long) cast used for HoldAmount
			// truncates instead.
			this.Quota.PreOpenInterest = Convert.ToInt32(d1); //昨持仓量
			double.TryParse(split[7], out d1);
			this.Quota.PreDelta = d1; //昨虚实度
			double.TryParse(split[8], out d1);
			this.Quota.OpenPx = d1; //今开盘
			double.TryParse(split[9], out d1);
			this.Quota.LastPx = d1; //最新价
			// The first bid level is shared. Its price and volume also fill BuyPx and BuyAmount,
			// and it becomes the first entry in BidGrd, ahead of the levels at indices 24 to 31.
			var ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[10], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[11], out i1);
			// Casting a negative value gives 4294967295 in an unchecked context.
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.BuyPx = ufxFiveRangeHq.EntrustPx; //买价
			this.Quota.BuyAmount = ufxFiveRangeHq.EntrustCount; //买量
			this.Quota.BidGrd.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[12], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[13], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.SalePx = ufxFiveRangeHq.EntrustPx; //卖价
			this.Quota.SaleAmount = ufxFiveRangeHq.EntrustCount; //卖量
			this.Quota.OfferGrp.Add(ufxFiveRangeHq);
			double.TryParse(split[14], out d1);
			this.Quota.HighPx = d1; //最高价格
			double.TryParse(split[15], out d1);
			this.Quota.LowPx = d1; //最低价格
			double.TryParse(split[16], out d1);
			this.Quota.UpPx = d1; //涨停板价
			double.TryParse(split[17], out d1);
			this.Quota.DownPx = d1; //跌停
			int.TryParse(split[18], out i1);
			this.Quota.BusinessAmount = i1; //总成交量
			double.TryParse(split[19], out d1);
			this.Quota.HoldAmount = (long)d1; //总持仓量
			double.TryParse(split[20], out d1);
			this.Quota.BusinessBalance = d1; //成交金额
			double.TryParse(split[21], out d1);
			this.Quota.ClosePx = d1; //当日收盘价
			double.TryParse(split[22], out d1);
			this.Quota.Settlement = d1; //当日结算价
			double.TryParse(split[23], out d1);
			this.Quota.CurrDelta = d1; //当日虚实度
			this.Quota.PxChange = this.Quota.LastPx - this.Quota.PreClosePx;
			// This rate uses LastPx, like PxChange, and is rounded to two decimals. A PreClosePx of
			// 0 makes it NaN or infinity, not an exception.
			this.Quota.PxChangeRate = Math.Round((this.Quota.LastPx - this.Quota.PreClosePx) / this.Quota.PreClosePx, 2);
			// This is a double division, so a BusinessAmount of 0 yields infinity or NaN instead
			// of throwing; for example, 1000000 / 200 gives 5000.
			this.Quota.AvgPx = this.Quota.BusinessBalance / this.Quota.BusinessAmount;
			this.Quota.DataTimestamp = (uint)this.Quota.UpdateTime;
			// Indices 24 to 31 hold four more bid levels and 32 to 39 four more offer levels, each
			// as a price followed by a volume. They are appended in message order after the first
			// level of each side.
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[24], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[25], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.BidGrd.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[26], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[27], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.BidGrd.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[28], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[29], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.BidGrd.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[30], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[31], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.BidGrd.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[32], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[33], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.OfferGrp.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[34], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[35], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.OfferGrp.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[36], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[37], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.OfferGrp.Add(ufxFiveRangeHq);
			ufxFiveRangeHq = new UfxFiveRangeHQ();
			double.TryParse(split[38], out d1);
			ufxFiveRangeHq.EntrustPx = d1;
			int.TryParse(split[39], out i1);
			ufxFiveRangeHq.EntrustCount = (uint)i1;
			this.Quota.OfferGrp.Add(ufxFiveRangeHq);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Push10008()
		{
			PartionFlag = '\u0001';
		}
	}
}
