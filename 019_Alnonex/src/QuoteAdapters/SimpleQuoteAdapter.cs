/*
 * Exposes a native simple quote through ISimpleQuote. Every property calls the wrapped
 * CH5ISimpleQuote on each read, so nothing is cached and each value reflects the native object at
 * that moment. Price-like values go through Convert.ToDecimal, while status, time, count and phase
 * values are returned as the native getters give them.
 */
using System;
using h5apiCharp;
using Alnonex.Framework.Communication;

namespace QuoteAdapters
{
	internal class SimpleQuoteAdapter : ISimpleQuote
	{
		/// <summary>
		/// The argument is stored without a null check; if it is null, the first property read
		/// throws NullReferenceException.
		/// </summary>
		internal SimpleQuoteAdapter(CH5ISimpleQuote cH5ISimpleQuote)
		{
			this.simpleQuote = cH5ISimpleQuote;
		}

		public int StockStatus
		{
			get
			{
				return this.simpleQuote.GetStockStatus();
			}
		}

		public int TradeStatus
		{
			get
			{
				return this.simpleQuote.GetTradeStatus();
			}
		}

		public decimal OpenPrice
		{
			get
			{
				// If the native getter returns a floating-point value, Convert.ToDecimal throws
				// OverflowException for NaN, infinity or values beyond the decimal range; the same
				// holds for every decimal property here.
				return Convert.ToDecimal(this.simpleQuote.GetOpenPrice());
			}
		}

		public decimal HighPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetHighPrice());
			}
		}

		public decimal LowPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetLowPrice());
			}
		}

		public decimal LastPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetLastPrice());
			}
		}

		public decimal PrevPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetPrevPrice());
			}
		}

		public decimal UpPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetUpPrice());
			}
		}

		public decimal DownPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetDownPrice());
			}
		}

		public decimal AvgPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetAvgPrice());
			}
		}

		public decimal Volume
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetVolum());
			}
		}

		/// <summary>
		/// Amount goes through the 64-bit getter, so share totals above int range are not
		/// truncated.
		/// </summary>
		public long Amount
		{
			get
			{
				return Convert.ToInt64(this.simpleQuote.GetAmountInt64());
			}
		}

		public decimal CurrentAmount
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetCurrentAmount());
			}
		}

		public int CurrentMinute
		{
			get
			{
				// Minute and second come from two separate native calls, GetTimes and GetSecond,
				// and are not combined or checked against each other here.
				return this.simpleQuote.GetTimes();
			}
		}

		public int CurrentSecond
		{
			get
			{
				return this.simpleQuote.GetSecond();
			}
		}

		public int MarketDate
		{
			get
			{
				return this.simpleQuote.GetInitDate();
			}
		}

		public uint Timestamp
		{
			get
			{
				return this.simpleQuote.GetTimestamp();
			}
		}

		public decimal PreJieSuanPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetPreJieSuanPrice());
			}
		}

		public decimal JieSuanPrice
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetJieSuanPrice());
			}
		}

		public long Position
		{
			get
			{
				return this.simpleQuote.GetPosition();
			}
		}

		public int Hand
		{
			get
			{
				return this.simpleQuote.GetHand();
			}
		}

		public ulong TotalBuy
		{
			get
			{
				return this.simpleQuote.GetTotalBuy();
			}
		}

		public ulong TotalSell
		{
			get
			{
				return this.simpleQuote.GetTotalSell();
			}
		}

		public double AutionPrice
		{
			get
			{
				// Unlike the other prices, the auction price is returned as the raw double without
				// decimal conversion.
				return this.simpleQuote.GetAutionPrice();
			}
		}

		public uint MatchVolume
		{
			get
			{
				return this.simpleQuote.GetMatchVolume();
			}
		}

		public string Tradingphasecode
		{
			get
			{
				return this.simpleQuote.GetTradingphasecode();
			}
		}

		public decimal NationDebetRatio
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetNationDebetRatio());
			}
		}

		public decimal IOPV
		{
			get
			{
				return Convert.ToDecimal(this.simpleQuote.GetIOPV());
			}
		}

		/// <summary>
		/// This wrapped quote is the only state and the source of every property.
		/// </summary>
		private CH5ISimpleQuote simpleQuote;
	}
}
