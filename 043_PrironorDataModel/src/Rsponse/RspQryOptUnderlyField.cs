/*
 * A plain mutable data holder with request and error fields alongside string, char, int and double
 * values. Every property reads and writes its backing field directly, with no validation or
 * conversion, so unset fields keep their defaults of 0, null or '\0'.
 */
namespace Prironor.DataModel.Rsponse
{
	public class RspQryOptUnderlyField
	{
		/// <summary>
		/// RequestID, ErrorNo and ErrorInfo are set independently, and nothing here ties an error
		/// number to its text.
		/// </summary>
		private int requestID;

		private int errorNo;

		private string errorInfo;

		private string underlyingType;

		/// <summary>
		/// These are single char fields rather than strings, so each holds one character and
		/// defaults to '\0'.
		/// </summary>
		private char currencyID;

		private char underlyingStatus;

		/// <summary>
		/// The setters accept any values, so LowerLimitPrice may exceed UpperLimitPrice unless the
		/// caller checks.
		/// </summary>
		private double upperLimitPrice;

		private double lowerLimitPrice;

		private double underlyingHighAmount;

		private double underlyingLowAmount;

		private double volumeMultiple;

		private int buyUnit;

		private string underlyingInstrID;

		private int sellUnit;

		/// <summary>
		/// The dates are plain ints, and no parsing or range check happens here.
		/// </summary>
		private int marketDate;

		private int delistDate;

		private double underlyingMarketHighAmount;

		private double underlyingMarketLowAmount;

		private string underlyingName;

		private int marketBuyUnit;

		private int marketSellUnit;

		private int underlyingValidDate;

		/// <summary>
		/// UpdateType is stored as a raw int, with no mapping to named values here.
		/// </summary>
		private int updateType;

		private int priceStep;

		private string exchangeID;

		/// <summary>
		/// Every property below is a direct pass-through to the field above with the matching name.
		/// </summary>
		public int RequestID
		{
			get
			{
				return this.requestID;
			}
			set
			{
				this.requestID = value;
			}
		}

		public int ErrorNo
		{
			get
			{
				return this.errorNo;
			}
			set
			{
				this.errorNo = value;
			}
		}

		public string ErrorInfo
		{
			get
			{
				return this.errorInfo;
			}
			set
			{
				this.errorInfo = value;
			}
		}

		public string UnderlyingType
		{
			get
			{
				return this.underlyingType;
			}
			set
			{
				this.underlyingType = value;
			}
		}

		public char CurrencyID
		{
			get
			{
				return this.currencyID;
			}
			set
			{
				this.currencyID = value;
			}
		}

		public char UnderlyingStatus
		{
			get
			{
				return this.underlyingStatus;
			}
			set
			{
				this.underlyingStatus = value;
			}
		}

		public double UpperLimitPrice
		{
			get
			{
				return this.upperLimitPrice;
			}
			set
			{
				this.upperLimitPrice = value;
			}
		}

		public double LowerLimitPrice
		{
			get
			{
				return this.lowerLimitPrice;
			}
			set
			{
				this.lowerLimitPrice = value;
			}
		}

		/// <summary>
		/// These setters do not keep the high and low amount pairs in order.
		/// </summary>
		public double UnderlyingHighAmount
		{
			get
			{
				return this.underlyingHighAmount;
			}
			set
			{
				this.underlyingHighAmount = value;
			}
		}

		public double UnderlyingLowAmount
		{
			get
			{
				return this.underlyingLowAmount;
			}
			set
			{
				this.underlyingLowAmount = value;
			}
		}

		public double VolumeMultiple
		{
			get
			{
				return this.volumeMultiple;
			}
			set
			{
				this.volumeMultiple = value;
			}
		}

		/// <summary>
		/// The buy and sell units and their market counterparts are four separate ints, each set
		/// independently.
		/// </summary>
		public int BuyUnit
		{
			get
			{
				return this.buyUnit;
			}
			set
			{
				this.buyUnit = value;
			}
		}

		public string UnderlyingInstrID
		{
			get
			{
				return this.underlyingInstrID;
			}
			set
			{
				this.underlyingInstrID = value;
			}
		}

		public int SellUnit
		{
			get
			{
				return this.sellUnit;
			}
			set
			{
				this.sellUnit = value;
			}
		}

		public int MarketDate
		{
			get
			{
				return this.marketDate;
			}
			set
			{
				this.marketDate = value;
			}
		}

		public int DelistDate
		{
			get
			{
				return this.delistDate;
			}
			set
			{
				this.delistDate = value;
			}
		}

		public double UnderlyingMarketHighAmount
		{
			get
			{
				return this.underlyingMarketHighAmount;
			}
			set
			{
				this.underlyingMarketHighAmount = value;
			}
		}

		public double UnderlyingMarketLowAmount
		{
			get
			{
				return this.underlyingMarketLowAmount;
			}
			set
			{
				this.underlyingMarketLowAmount = value;
			}
		}

		/// <summary>
		/// UnderlyingName and UnderlyingInstrID are separate strings, and neither is derived from
		/// the other.
		/// </summary>
		public string UnderlyingName
		{
			get
			{
				return this.underlyingName;
			}
			set
			{
				this.underlyingName = value;
			}
		}

		public int MarketBuyUnit
		{
			get
			{
				return this.marketBuyUnit;
			}
			set
			{
				this.marketBuyUnit = value;
			}
		}

		public int MarketSellUnit
		{
			get
			{
				return this.marketSellUnit;
			}
			set
			{
				this.marketSellUnit = value;
			}
		}

		public int UnderlyingValidDate
		{
			get
			{
				return this.underlyingValidDate;
			}
			set
			{
				this.underlyingValidDate = value;
			}
		}

		public int UpdateType
		{
			get
			{
				return this.updateType;
			}
			set
			{
				this.updateType = value;
			}
		}

		public int PriceStep
		{
			get
			{
				return this.priceStep;
			}
			set
			{
				this.priceStep = value;
			}
		}

		/// <summary>
		/// ExchangeID is a free string and is not checked against any list.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return this.exchangeID;
			}
			set
			{
				this.exchangeID = value;
			}
		}
	}
}
