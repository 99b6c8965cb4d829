/*
 * Holds one record of a response decoded from a T2 unpacker. Parser fetches each value by a key
 * from StringTable.Get and stores it through the matching property. A caller creates the object
 * and then calls Parser to fill it. RequestID, ErrorNo, ErrorInfo, BrokerId and AccessPlatType are
 * not read by Parser, so they keep whatever the caller assigns, or their initial values.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.VELMENIA.Response;

/// <summary>
/// Being an IApiRsp lets this record be handled alongside other response types through Parser and
/// the shared RequestID, ErrorNo and ErrorInfo members.
/// </summary>
public class Rsp8106003 : IApiRsp
{
	/// <summary>
	/// Parser never writes this, so it stays 0 unless the caller sets RequestID.
	/// </summary>
	private int _requestId;

	private int _errorNo;

	private string _errorInfo;

	private int _branchNo;

	private string _traderAccount;

	private string _traderId;

	private string _prodAccount;

	private string _exchangeType;

	private string _futuCode;

	private string _moneyType;

	/// <summary>
	/// A char rather than a string, so Parser reads it with GetChar and a space fallback instead of
	/// an empty string.
	/// </summary>
	private char _entrustBs;

	private int _beginAmount;

	private int _enableAmount;

	private int _realEnableAmount;

	private double _holdIncomeFloat;

	private double _holdIncome;

	private double _holdMargin;

	private double _averagePrice;

	private double _averageHoldPrice;

	private double _futuLastPrice;

	private char _hedgeType;

	private int _realAmount;

	private double _realOpenBalance;

	private double _oldOpenBalance;

	private double _realCurrentAmount;

	/// <summary>
	/// Declared int while the neighbouring amount fields are double, so Parser reads it with
	/// GetInt, and any fractional part in the source cannot be kept here.
	/// </summary>
	private int _oldCurrentAmount;

	private double _todayArbitCurrentAmount;

	private double _oldArbitCurrentAmount;

	private double _todayArbitEnableAmount;

	private double _oldArbitEnableAmount;

	private double _oldEnableAmount;

	private double _maintainMargin;

	private double _dropUncomeIncome;

	private double _tasAverageHoldPrice;

	private double _tasCurrentAmount;

	private string _positionStr;
	/// <summary>
	/// Public field rather than a property, and Parser never touches it, so its value comes only
	/// from the constructor or the caller.
	/// </summary>
	public string BrokerId;
	/// <summary>
	/// Not set in the constructor or in Parser, so it holds '\0' until the caller assigns it.
	/// </summary>
	public char AccessPlatType;

	/// <summary>
	/// This property, ErrorNo and ErrorInfo are plain pass-throughs to their backing fields and are
	/// left alone by Parser, unlike the other properties below.
	/// </summary>
	public int RequestID
	{
		get
		{
			return _requestId;
		}
		set
		{
			_requestId = value;
		}
	}

	public int ErrorNo
	{
		get
		{
			return _errorNo;
		}
		set
		{
			_errorNo = value;
		}
	}

	public string ErrorInfo
	{
		get
		{
			return _errorInfo;
		}
		set
		{
			_errorInfo = value;
		}
	}

	public int BranchNo
	{
		get
		{
			return _branchNo;
		}
		set
		{
			_branchNo = value;
		}
	}

	public string TraderAccount
	{
		get
		{
			return _traderAccount;
		}
		set
		{
			_traderAccount = value;
		}
	}

	public string TraderId
	{
		get
		{
			return _traderId;
		}
		set
		{
			_traderId = value;
		}
	}

	public string ProdAccount
	{
		get
		{
			return _prodAccount;
		}
		set
		{
			_prodAccount = value;
		}
	}

	public string ExchangeType
	{
		get
		{
			return _exchangeType;
		}
		set
		{
			_exchangeType = value;
		}
	}

	public string FutuCode
	{
		get
		{
			return _futuCode;
		}
		set
		{
			_futuCode = value;
		}
	}

	public string MoneyType
	{
		get
		{
			return _moneyType;
		}
		set
		{
			_moneyType = value;
		}
	}

	public char EntrustBs
	{
		get
		{
			return _entrustBs;
		}
		set
		{
			_entrustBs = value;
		}
	}

	public int BeginAmount
	{
		get
		{
			return _beginAmount;
		}
		set
		{
			_beginAmount = value;
		}
	}

	public int EnableAmount
	{
		get
		{
			return _enableAmount;
		}
		set
		{
			_enableAmount = value;
		}
	}

	public int RealEnableAmount
	{
		get
		{
			return _realEnableAmount;
		}
		set
		{
			_realEnableAmount = value;
		}
	}

	public double HoldIncomeFloat
	{
		get
		{
			return _holdIncomeFloat;
		}
		set
		{
			_holdIncomeFloat = value;
		}
	}

	public double HoldIncome
	{
		get
		{
			return _holdIncome;
		}
		set
		{
			_holdIncome = value;
		}
	}

	public double HoldMargin
	{
		get
		{
			return _holdMargin;
		}
		set
		{
			_holdMargin = value;
		}
	}

	public double AveragePrice
	{
		get
		{
			return _averagePrice;
		}
		set
		{
			_averagePrice = value;
		}
	}

	public double AverageHoldPrice
	{
		get
		{
			return _averageHoldPrice;
		}
		set
		{
			_averageHoldPrice = value;
		}
	}

	public double FutuLastPrice
	{
		get
		{
			return _futuLastPrice;
		}
		set
		{
			_futuLastPrice = value;
		}
	}

	public char HedgeType
	{
		get
		{
			return _hedgeType;
		}
		set
		{
			_hedgeType = value;
		}
	}

	public int RealAmount
	{
		get
		{
			return _realAmount;
		}
		set
		{
			_realAmount = value;
		}
	}

	public double RealOpenBalance
	{
		get
		{
			return _realOpenBalance;
		}
		set
		{
			_realOpenBalance = value;
		}
	}

	public double OldOpenBalance
	{
		get
		{
			return _oldOpenBalance;
		}
		set
		{
			_oldOpenBalance = value;
		}
	}

	public double RealCurrentAmount
	{
		get
		{
			return _realCurrentAmount;
		}
		set
		{
			_realCurrentAmount = value;
		}
	}

	public int OldCurrentAmount
	{
		get
		{
			return _oldCurrentAmount;
		}
		set
		{
			_oldCurrentAmount = value;
		}
	}

	public double TodayArbitCurrentAmount
	{
		get
		{
			return _todayArbitCurrentAmount;
		}
		set
		{
			_todayArbitCurrentAmount = value;
		}
	}

	public double OldArbitCurrentAmount
	{
		get
		{
			return _oldArbitCurrentAmount;
		}
		set
		{
			_oldArbitCurrentAmount = value;
		}
	}

	public double TodayArbitEnableAmount
	{
		get
		{
			return _todayArbitEnableAmount;
		}
		set
		{
			_todayArbitEnableAmount = value;
		}
	}

	public double OldArbitEnableAmount
	{
		get
		{
			return _oldArbitEnableAmount;
		}
		set
		{
			_oldArbitEnableAmount = value;
		}
	}

	public double OldEnableAmount
	{
		get
		{
			return _oldEnableAmount;
		}
		set
		{
			_oldEnableAmount = value;
		}
	}

	public double MaintainMargin
	{
		get
		{
			return _maintainMargin;
		}
		set
		{
			_maintainMargin = value;
		}
	}

	public double DropUncomeIncome
	{
		get
		{
			return _dropUncomeIncome;
		}
		set
		{
			_dropUncomeIncome = value;
		}
	}

	public double TasAverageHoldPrice
	{
		get
		{
			return _tasAverageHoldPrice;
		}
		set
		{
			_tasAverageHoldPrice = value;
		}
	}

	public double TasCurrentAmount
	{
		get
		{
			return _tasCurrentAmount;
		}
		set
		{
			_tasCurrentAmount = value;
		}
	}

	public string PositionStr
	{
		get
		{
			return _positionStr;
		}
		set
		{
			_positionStr = value;
		}
	}

	/// <summary>
	/// Each assignment looks up a key with StringTable.Get and calls the unpacker getter that
	/// matches the property's declared type. The second argument is the fallback passed to that
	/// getter: 0 for int, 0.0 for double, ' ' for char and "" for string. Every line is independent
	/// of the others, so the order only decides which value is fetched first. If a property's type
	/// changes, its getter and fallback must change with it. The t2 argument is optional and is not
	/// read here.
	/// </summary>
	public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
	{
		// Integer fields pass 0 as the fallback. For example, if the unpacker yields its default,
		// BranchNo becomes 0.
		BranchNo = unPacker.GetInt(StringTable.Get(906), 0);
		TraderAccount = unPacker.GetStr(StringTable.Get(22970), "");
		TraderId = unPacker.GetStr(StringTable.Get(2436), "");
		ProdAccount = unPacker.GetStr(StringTable.Get(2458), "");
		ExchangeType = unPacker.GetStr(StringTable.Get(1004), "");
		FutuCode = unPacker.GetStr(StringTable.Get(3234), "");
		MoneyType = unPacker.GetStr(StringTable.Get(2544), "");
		// Char fields pass a space as the fallback rather than '\0', so an unset side reads as '
		// '.
		EntrustBs = unPacker.GetChar(StringTable.Get(1206), ' ');
		BeginAmount = unPacker.GetInt(StringTable.Get(15160), 0);
		EnableAmount = unPacker.GetInt(StringTable.Get(11570), 0);
		RealEnableAmount = unPacker.GetInt(StringTable.Get(15188), 0);
		HoldIncomeFloat = unPacker.GetDouble(StringTable.Get(13910), 0.0);
		HoldIncome = unPacker.GetDouble(StringTable.Get(13884), 0.0);
		HoldMargin = unPacker.GetDouble(StringTable.Get(14124), 0.0);
		AveragePrice = unPacker.GetDouble(StringTable.Get(6366), 0.0);
		AverageHoldPrice = unPacker.GetDouble(StringTable.Get(15228), 0.0);
		FutuLastPrice = unPacker.GetDouble(StringTable.Get(6060), 0.0);
		HedgeType = unPacker.GetChar(StringTable.Get(2606), ' ');
		RealAmount = unPacker.GetInt(StringTable.Get(15268), 0);
		RealOpenBalance = unPacker.GetDouble(StringTable.Get(15294), 0.0);
		OldOpenBalance = unPacker.GetDouble(StringTable.Get(15332), 0.0);
		RealCurrentAmount = unPacker.GetDouble(StringTable.Get(15368), 0.0);
		// This is the one "current amount" value read with GetInt; the others use GetDouble.
		OldCurrentAmount = unPacker.GetInt(StringTable.Get(15410), 0);
		TodayArbitCurrentAmount = unPacker.GetDouble(StringTable.Get(21604), 0.0);
		OldArbitCurrentAmount = unPacker.GetDouble(StringTable.Get(21660), 0.0);
		TodayArbitEnableAmount = unPacker.GetDouble(StringTable.Get(21712), 0.0);
		OldArbitEnableAmount = unPacker.GetDouble(StringTable.Get(21766), 0.0);
		OldEnableAmount = unPacker.GetDouble(StringTable.Get(21816), 0.0);
		MaintainMargin = unPacker.GetDouble(StringTable.Get(21854), 0.0);
		DropUncomeIncome = unPacker.GetDouble(StringTable.Get(21888), 0.0);
		TasAverageHoldPrice = unPacker.GetDouble(StringTable.Get(15450), 0.0);
		TasCurrentAmount = unPacker.GetDouble(StringTable.Get(15498), 0.0);
		// String fields pass "" as the fallback, so the string properties set here get "" rather
		// than null when the unpacker returns its default.
		PositionStr = unPacker.GetStr(StringTable.Get(5758), "");
	}

	public Rsp8106003()
	{
		// Only BrokerId gets an explicit start value. The string fields behind the properties stay
		// null until Parser runs.
		BrokerId = string.Empty;
	}
}
