/*
 * Holds one quote record with two parallel groups of fields, one prefixed b and one prefixed s,
 * plus shared identifiers, times and status. Each property reads or writes its own private field
 * directly, with no validation, conversion or link between fields, so the object only carries
 * values that other code fills in and reads back.
 */
using System;

namespace QUABERIX.Common.Models
{
	/// <summary>
	/// Marking the class Serializable lets field-based serializers persist the private fields by
	/// name, so renaming or retyping a field can break reading data written earlier.
	/// </summary>
	[Serializable]
	public class BankHQCBTMarketMaking
	{
		private string prodCode;

		private string marketCode;

		private string bLegDType;

		/// <summary>
		/// Quantities, prices and yields use double, so a value such as 0.1 is stored as a binary
		/// approximation and sums or equality checks may show small rounding differences.
		/// </summary>
		private double bLegOrdQty;

		private double bLegPrice;

		private double bLegPrin;

		private double bLegTPrcpl;

		private string bLegType;

		private double bLegYield;

		private string bPartyID;

		private string bPartyNm;

		private string bTrdName;

		private string id;

		private string qStatus;

		/// <summary>
		/// Times are kept as raw strings; nothing here parses or checks their format, so sorting or
		/// comparing them depends on the text callers supply.
		/// </summary>
		private string quoteTime;

		private string securityID;

		private string side;

		/// <summary>
		/// The s-prefixed fields repeat the b-prefixed group one for one, with the same names and
		/// types.
		/// </summary>
		private string sLegDType;

		private double sLegOrdQty;

		private double sLegPrice;

		private double sLegPrin;

		private double sLegTPrcpl;

		private string sLegType;

		private double sLegYield;

		private string symbol;

		private string transTime;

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

		public string BLegDType
		{
			get
			{
				return bLegDType;
			}
			set
			{
				bLegDType = value;
			}
		}

		public double BLegOrdQty
		{
			get
			{
				return bLegOrdQty;
			}
			set
			{
				bLegOrdQty = value;
			}
		}

		public double BLegPrice
		{
			get
			{
				return bLegPrice;
			}
			set
			{
				bLegPrice = value;
			}
		}

		public double BLegPrin
		{
			get
			{
				return bLegPrin;
			}
			set
			{
				bLegPrin = value;
			}
		}

		public double BLegTPrcpl
		{
			get
			{
				return bLegTPrcpl;
			}
			set
			{
				bLegTPrcpl = value;
			}
		}

		public string BLegType
		{
			get
			{
				return bLegType;
			}
			set
			{
				bLegType = value;
			}
		}

		/// <summary>
		/// This property is spelled BlegYield, not BLegYield, while its field is bLegYield, and
		/// SlegYield below follows the same pattern; code that binds by property name must use
		/// these exact spellings.
		/// </summary>
		public double BlegYield
		{
			get
			{
				return bLegYield;
			}
			set
			{
				bLegYield = value;
			}
		}

		public string BPartyID
		{
			get
			{
				return bPartyID;
			}
			set
			{
				bPartyID = value;
			}
		}

		public string BPartyNm
		{
			get
			{
				return bPartyNm;
			}
			set
			{
				bPartyNm = value;
			}
		}

		public string BTrdName
		{
			get
			{
				return bTrdName;
			}
			set
			{
				bTrdName = value;
			}
		}

		public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public string QStatus
		{
			get
			{
				return qStatus;
			}
			set
			{
				qStatus = value;
			}
		}

		public string QuoteTime
		{
			get
			{
				return quoteTime;
			}
			set
			{
				quoteTime = value;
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

		public string SLegDType
		{
			get
			{
				return sLegDType;
			}
			set
			{
				sLegDType = value;
			}
		}

		public double SLegOrdQty
		{
			get
			{
				return sLegOrdQty;
			}
			set
			{
				sLegOrdQty = value;
			}
		}

		public double SLegPrice
		{
			get
			{
				return sLegPrice;
			}
			set
			{
				sLegPrice = value;
			}
		}

		public double SLegPrin
		{
			get
			{
				return sLegPrin;
			}
			set
			{
				sLegPrin = value;
			}
		}

		public double SLegTPrcpl
		{
			get
			{
				return sLegTPrcpl;
			}
			set
			{
				sLegTPrcpl = value;
			}
		}

		public string SLegType
		{
			get
			{
				return sLegType;
			}
			set
			{
				sLegType = value;
			}
		}

		public double SlegYield
		{
			get
			{
				return sLegYield;
			}
			set
			{
				sLegYield = value;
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

		/// <summary>
		/// The constructor sets nothing, so strings start as null and doubles as 0.0, and an unset
		/// number cannot be told apart from a real zero.
		/// </summary>
		public BankHQCBTMarketMaking()
		{
		}
	}
}
