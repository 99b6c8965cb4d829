/*
 * Holds one reply record as a flat set of typed properties and fills most of them in a single pass
 * from an IT2UnPacker. Each property is a private field behind a get/set pair marked NoInlining,
 * so the JIT never inlines these accessors and every read or write is a real method call. A caller
 * constructs the object, which makes one static call in the constructor, and then calls Parser,
 * which copies 42 values into the properties in the order they are declared. Parser never touches
 * RequestID or the eleven properties declared after CombiNo, so those hold whatever their setters
 * were given or else their type defaults.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// Mutable record with public setters on every property and no locking, so any instance shared
	/// between threads needs its access ordered from outside.
	/// </summary>
	public class Rsp6411501 : IApiRsp
	{
		/// <summary>
		/// Parser never writes this field, so a parsed object reports 0 here unless the setter was
		/// called before or after parsing.
		/// </summary>
		private int requestId;
		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestId = value;
			}
		}
		/// <summary>
		/// Parser reads this property first and passes 0 as the fallback, as it does for every int
		/// it reads. A nonzero value here does not stop Parser from reading all the fields after
		/// it.
		/// </summary>
		private int errorNo;
		public int ErrorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorNo = value;
			}
		}
		/// <summary>
		/// Parser passes an empty string as the fallback for this and every other string it reads.
		/// An object that has not been parsed holds null in every string field, so code reading
		/// these before Parser runs must handle null.
		/// </summary>
		private string errorInfo;
		public string ErrorInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorInfo = value;
			}
		}
		/// <summary>
		/// BatchNo, BranchNo, EntrustNo and DirectNo are 32-bit ints, so any value stored in them
		/// must fit the int range; the class does no range check of its own.
		/// </summary>
		private int batchNo;
		public int BatchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return batchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				batchNo = value;
			}
		}
		private int branchNo;
		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				branchNo = value;
			}
		}
		private int entrustNo;
		public int EntrustNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustNo = value;
			}
		}
		private int directNo;
		public int DirectNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return directNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				directNo = value;
			}
		}
		/// <summary>
		/// SchemeNo, SchemedetailNo and the other code-like fields are kept as strings, so leading
		/// zeros or non-digit characters stay exactly as the setter received them.
		/// </summary>
		private string schemeNo;
		public string SchemeNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return schemeNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				schemeNo = value;
			}
		}
		private string schemedetailNo;
		public string SchemedetailNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return schemedetailNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				schemedetailNo = value;
			}
		}
		private string tradeUnit;
		public string TradeUnit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tradeUnit;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				tradeUnit = value;
			}
		}
		private string exchangeType;
		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				exchangeType = value;
			}
		}
		private string futuCode;
		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuCode = value;
			}
		}
		private string moneyType;
		public string MoneyType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return moneyType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				moneyType = value;
			}
		}
		/// <summary>
		/// Single-character code. Parser's fallback is a space, while an unparsed object holds
		/// '\0'. For example, FuturesDirection reads '\0' right after construction and ' ' after
		/// Parser if the unpacker hands back the fallback.
		/// </summary>
		private char futuresDirection;
		public char FuturesDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuresDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuresDirection = value;
			}
		}
		/// <summary>
		/// Prices and money values are doubles read with a 0.0 fallback. Because they are binary
		/// floating point, a price such as 0.1 is stored only approximately, and exact equality
		/// checks between such values can fail.
		/// </summary>
		private double futuEntrustPrice;
		public double FutuEntrustPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuEntrustPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuEntrustPrice = value;
			}
		}
		private char entrustBs;
		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustBs = value;
			}
		}
		private char hedgeType;
		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				hedgeType = value;
			}
		}
		private char entrustStatus;
		public char EntrustStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustStatus = value;
			}
		}
		/// <summary>
		/// EntrustTime, ReportTime and ValidDate are plain ints read with GetInt. The class does no
		/// conversion, formatting or range check on them.
		/// </summary>
		private int entrustTime;
		public int EntrustTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustTime = value;
			}
		}
		private int reportTime;
		public int ReportTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return reportTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				reportTime = value;
			}
		}
		/// <summary>
		/// BusinessAmount, EntrustAmount and WithdrawAmount are set independently by separate
		/// reads. The class keeps no relation between them, so any consistency between the three
		/// rests on the values the unpacker supplies.
		/// </summary>
		private int businessAmount;
		public int BusinessAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return businessAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				businessAmount = value;
			}
		}
		private int entrustAmount;
		public int EntrustAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustAmount = value;
			}
		}
		private int withdrawAmount;
		public int WithdrawAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return withdrawAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				withdrawAmount = value;
			}
		}
		/// <summary>
		/// CurrEntrustMargin and CurrEntrustFare are read as doubles with the same 0.0 fallback as
		/// the prices.
		/// </summary>
		private double currEntrustMargin;
		public double CurrEntrustMargin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return currEntrustMargin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				currEntrustMargin = value;
			}
		}
		private char entrustType;
		public char EntrustType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustType = value;
			}
		}
		private double currEntrustFare;
		public double CurrEntrustFare
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return currEntrustFare;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				currEntrustFare = value;
			}
		}
		private char forcecloseReason;
		public char ForcecloseReason
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return forcecloseReason;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				forcecloseReason = value;
			}
		}
		/// <summary>
		/// Kept apart from ErrorInfo: Parser fills the two from different keys, so they can differ,
		/// and neither is derived from the other.
		/// </summary>
		private string errorMessage;
		public string ErrorMessage
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return errorMessage;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				errorMessage = value;
			}
		}
		/// <summary>
		/// Read with GetDouble like the prices, so the same approximation and 0.0 fallback apply.
		/// </summary>
		private double businessBalance;
		public double BusinessBalance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return businessBalance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				businessBalance = value;
			}
		}
		private string ptEntrustProp;
		public string PtEntrustProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ptEntrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ptEntrustProp = value;
			}
		}
		private char timeCondition;
		public char TimeCondition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return timeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				timeCondition = value;
			}
		}
		private int validDate;
		public int ValidDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return validDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				validDate = value;
			}
		}
		private char volumeCondition;
		public char VolumeCondition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return volumeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				volumeCondition = value;
			}
		}
		/// <summary>
		/// Int read with a 0 fallback. A 0 here after parsing can come either from the reply or
		/// from the fallback; the class does not record which.
		/// </summary>
		private int fexMinVolume;
		public int FexMinVolume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fexMinVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fexMinVolume = value;
			}
		}
		/// <summary>
		/// PositionStr is read as a string with an empty fallback and stored unchanged.
		/// </summary>
		private string positionStr;
		public string PositionStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return positionStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				positionStr = value;
			}
		}
		private string arbitCode;
		public string ArbitCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return arbitCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				arbitCode = value;
			}
		}
		private string secondCode;
		public string SecondCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return secondCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				secondCode = value;
			}
		}
		private char weaveType;
		public char WeaveType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return weaveType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				weaveType = value;
			}
		}
		private double springPrice;
		public double SpringPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return springPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				springPrice = value;
			}
		}
		private string entrustReference;
		public string EntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustReference = value;
			}
		}
		/// <summary>
		/// SessionNo and SerialNo are ints like the other numbers. SerialNo is the last int that
		/// Parser reads.
		/// </summary>
		private int sessionNo;
		public int SessionNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sessionNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				sessionNo = value;
			}
		}
		private int serialNo;
		public int SerialNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return serialNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				serialNo = value;
			}
		}
		/// <summary>
		/// CombiNo is the last property Parser assigns.
		/// </summary>
		private string combiNo;
		public string CombiNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return combiNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				combiNo = value;
			}
		}
		/// <summary>
		/// Parser assigns nothing from here to OptBusinessPrice. These properties stay null, 0,
		/// '\0' or 0.0 unless their setters are called, and calling Parser again does not reset
		/// them.
		/// </summary>
		private string confirmId;
		public string ConfirmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return confirmId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				confirmId = value;
			}
		}
		private string entrustProp;
		public string EntrustProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustProp = value;
			}
		}
		private string reportId;
		public string ReportId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return reportId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				reportId = value;
			}
		}
		private double currEntrustPremium;
		public double CurrEntrustPremium
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return currEntrustPremium;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				currEntrustPremium = value;
			}
		}
		private string entrustOccasion;
		public string EntrustOccasion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return entrustOccasion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				entrustOccasion = value;
			}
		}
		private char futuProductType;
		public char FutuProductType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuProductType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuProductType = value;
			}
		}
		private char foptType;
		public char FoptType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return foptType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				foptType = value;
			}
		}
		private double exercisePrice;
		public double ExercisePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return exercisePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				exercisePrice = value;
			}
		}
		private string underlyingCode;
		public string UnderlyingCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return underlyingCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				underlyingCode = value;
			}
		}
		private string futuresAccount;
		public string FuturesAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return futuresAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				futuresAccount = value;
			}
		}
		private double optBusinessPrice;
		public double OptBusinessPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return optBusinessPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				optBusinessPrice = value;
			}
		}
		/// <summary>
		/// Reads each value with a typed getter, either GetInt, GetStr, GetChar or GetDouble, keyed
		/// by the result of zgnUYztRHj2. Each value is stored through its property setter. Every
		/// call passes a fallback that matches the target type. The method has no branches: it
		/// makes all 42 reads in a fixed order and overwrites the earlier values on every call.
		/// RequestID and the later option fields are left alone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Each line passes a different integer to zgnUYztRHj2. Changing one of these arguments
			// changes which key that single property is read from and leaves the others as they
			// are.
			ErrorNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(832), 0);
			// The empty-string fallback means ErrorInfo is never set to null by Parser, which is
			// not true of the fields Parser skips.
			ErrorInfo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(852), "");
			BatchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1492), 0);
			BranchNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), 0);
			EntrustNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1262), 0);
			DirectNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2186), 0);
			SchemeNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2130), "");
			SchemedetailNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2152), "");
			TradeUnit = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), "");
			ExchangeType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), "");
			FutuCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3234), "");
			MoneyType = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2544), "");
			// GetChar returns one UTF-16 char, and the space fallback is what separates a parsed
			// object from an unparsed one, whose char fields hold '\0'.
			FuturesDirection = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2568), ' ');
			// The first double read. The same GetDouble pattern with a 0.0 fallback recurs for the
			// margin, fare, balance and SpringPrice.
			FutuEntrustPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3060), 0.0);
			EntrustBs = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), ' ');
			HedgeType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2606), ' ');
			EntrustStatus = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1230), ' ');
			EntrustTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2768), 0);
			ReportTime = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1434), 0);
			BusinessAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1312), 0);
			EntrustAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1460), 0);
			WithdrawAmount = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3132), 0);
			CurrEntrustMargin = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2928), 0.0);
			EntrustType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1542), ' ');
			CurrEntrustFare = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2970), 0.0);
			// Reads ForcecloseReason in the same way as the other char codes, with a space
			// fallback.
			ForcecloseReason = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(20696), ' ');
			// ErrorMessage is read well after ErrorNo and ErrorInfo and separately from them, so a
			// reply can carry both kinds of error text.
			ErrorMessage = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15048), "");
			BusinessBalance = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1646), 0.0);
			PtEntrustProp = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2362), "");
			TimeCondition = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2702), ' ');
			// ValidDate is stored as returned by GetInt, with no date parsing.
			ValidDate = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(15078), 0);
			VolumeCondition = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2666), ' ');
			FexMinVolume = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3166), 0);
			PositionStr = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(5758), "");
			ArbitCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3356), "");
			SecondCode = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3386), "");
			WeaveType = unPacker.GetChar(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3332), ' ');
			SpringPrice = unPacker.GetDouble(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3412), 0.0);
			EntrustReference = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2208), "");
			SessionNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2252), 0);
			SerialNo = unPacker.GetInt(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(20734), 0);
			// The final read. Nothing after it touches the object, so once Parser returns, the
			// properties keep these values until a setter changes them.
			CombiNo = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2320), "");
		}
		/// <summary>
		/// Makes one static call to l7ZQNcqzllceq each time an instance is built. No field has an
		/// initializer, so every field starts at its type default until a setter or Parser runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Rsp6411501()
		{
			sI7MBTOsAKWEEWEiWC.fJucLA9ZXwHSiX7Vuk.l7ZQNcqzllceq();
		}
	}
}
