/*
 * Holds one trade execution record: identifiers, side, quantity, price, trade date and times, and
 * a yield. Each value sits in its own private field behind a plain property with no checks or
 * conversion.
 */
using System;

namespace QUABERIX.Common.Models
{
	/// <summary>
	/// Serializable means the private field names and types form the persisted shape, so changing
	/// them can break data saved earlier.
	/// </summary>
	[Serializable]
	public class BankHQCBTMarketOrder
	{
		private string prodCode;

		private string marketCode;

		private string execID;

		private string execType;

		/// <summary>
		/// Quantity and price are doubles, so decimal amounts are approximate and arithmetic on
		/// them can pick up small rounding errors.
		/// </summary>
		private double lastQty;

		private double price;

		private string securityID;

		private string side;

		private string symbol;

		/// <summary>
		/// The trade date and the times are plain strings with no parsing or format check here.
		/// </summary>
		private string tradeDate;

		private string tradeTime;

		private string tradeType;

		private string transTime;

		private string trMethod;

		private double yld2;

		public string ProdCode
		{
			get
			{
				return prodCode;
			}
			set
			{
				prodCode = value;
			}
		}

		public string MarketCode
		{
			get
			{
				return marketCode;
			}
			set
			{
				marketCode = value;
			}
		}

		public string ExecID
		{
			get
			{
				return execID;
			}
			set
			{
				execID = value;
			}
		}

		public string ExecType
		{
			get
			{
				return execType;
			}
			set
			{
				execType = value;
			}
		}

		public double LastQty
		{
			get
			{
				return lastQty;
			}
			set
			{
				lastQty = value;
			}
		}

		public double Price
		{
			get
			{
				return price;
			}
			set
			{
				price = value;
			}
		}

		public string SecurityID
		{
			get
			{
				return securityID;
			}
			set
			{
				securityID = value;
			}
		}

		public string Side
		{
			get
			{
				return side;
			}
			set
			{
				side = value;
			}
		}

		public string Symbol
		{
			get
			{
				return symbol;
			}
			set
			{
				symbol = value;
			}
		}

		public string TradeDate
		{
			get
			{
				return tradeDate;
			}
			set
			{
				tradeDate = value;
			}
		}

		public string TradeTime
		{
			get
			{
				return tradeTime;
			}
			set
			{
				tradeTime = value;
			}
		}

		public string TradeType
		{
			get
			{
				return tradeType;
			}
			set
			{
				tradeType = value;
			}
		}

		public string TransTime
		{
			get
			{
				return transTime;
			}
			set
			{
				transTime = value;
			}
		}

		public string TrMethod
		{
			get
			{
				return trMethod;
			}
			set
			{
				trMethod = value;
			}
		}

		/// <summary>
		/// Yld2 only stores the value it is given; nothing in this class derives it from Price or
		/// LastQty.
		/// </summary>
		public double Yld2
		{
			get
			{
				return yld2;
			}
			set
			{
				yld2 = value;
			}
		}

		/// <summary>
		/// No field is set here, so strings start as null and lastQty, price and yld2 start at 0.0.
		/// </summary>
		public BankHQCBTMarketOrder()
		{
		}
	}
}
