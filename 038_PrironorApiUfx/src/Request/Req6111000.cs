/*
 * Holds the parameters of one call to function 6111000 and writes them into a T2 packer. Callers
 * set the plain pass-through properties, then InitParams declares sixteen typed fields and appends
 * one value per field in the same order, making a single row. The password is never packed as
 * text: the Pwd property converts and encodes it at the moment InitParams reads it. RequestID is
 * stored with the other properties but is not one of the packed values.
 */
using System.Runtime.CompilerServices;
using A83qES85rpywKVsjn0;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request;

public class Req6111000 : IApiReq
{
	/// <summary>
	/// Kept with the request but not written by InitParams, so changing it does not alter the
	/// packed row.
	/// </summary>
	private int requestId;

	private int opBranchNo;

	private char opEntrustWay;

	private string opStation;

	private string ptinvestAccount;

	private int branchNo;

	private string tradeUnit;

	private string operatorNo;

	/// <summary>
	/// Plain text as set by the caller; only its encoded form from Pwd reaches the packer.
	/// </summary>
	private string password;

	private char passwordType;

	private string userToken;

	private string ptEntrustProp;

	private string entrustProp;

	private string exchangeType;

	private char entrustType;

	private string stockCode;

	private char entrustBs;

	/// <summary>
	/// Each property below only reads or writes its backing field, with no checks, so any value,
	/// including null strings, is passed through to InitParams unchanged.
	/// </summary>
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

	public int OpBranchNo
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return opBranchNo;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			opBranchNo = value;
		}
	}

	public char OpEntrustWay
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return opEntrustWay;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			opEntrustWay = value;
		}
	}

	public string OpStation
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return opStation;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			opStation = value;
		}
	}

	public string PtinvestAccount
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return ptinvestAccount;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			ptinvestAccount = value;
		}
	}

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

	public string OperatorNo
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return operatorNo;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			operatorNo = value;
		}
	}

	public string Password
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return password;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			password = value;
		}
	}

	public char PasswordType
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return passwordType;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			passwordType = value;
		}
	}

	public string UserToken
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return userToken;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			userToken = value;
		}
	}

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

	public string StockCode
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return stockCode;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			stockCode = value;
		}
	}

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

	/// <summary>
	/// Recomputed on every read, with no caching. Password is first turned into bytes by
	/// Tool.PwdString2Byte and then encoded by Crypto.EncodeExCSharp. A change to Password
	/// therefore shows up the next time this property is read.
	/// </summary>
	public byte[] Pwd
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
		}
	}

	/// <summary>
	/// A fixed value that matches the class name; it is not tied to any field of the instance.
	/// </summary>
	public int FunctionID
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			return 6111000;
		}
	}

	/// <summary>
	/// The t2 argument is not used in this body; only packer receives data.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
	{
		// Field declarations come first, and every one is made before any AddValue. Each value is
		// later matched to a field by position, so the two lists must stay the same length
		// (sixteen here) and in the same order.
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(3198), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2106), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		// Declared as TYPE_RAW because the value packed in this slot is the byte array from Pwd,
		// not the Password string.
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(2362), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1706), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		// The last four slots take ExchangeType, StockCode, EntrustBs and EntrustType in that
		// order. The two CHAR slots receive EntrustBs before EntrustType, even though the fields
		// are declared the other way round.
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1114), T2PackerFieldType.TYPE_STRING, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		packer.AddField(aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(1542), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
		// Values appear in the same order as the declarations above. For example, the fifth value,
		// BranchNo, fills the fifth slot, which is declared TYPE_INT. Swapping two AddValue lines
		// would put a value under the wrong name or type.
		packer.AddValue(OpBranchNo);
		packer.AddValue(OpEntrustWay);
		packer.AddValue(OpStation);
		packer.AddValue(PtinvestAccount);
		packer.AddValue(BranchNo);
		packer.AddValue(TradeUnit);
		packer.AddValue(OperatorNo);
		// Reading Pwd here runs the conversion and encoding, so the bytes reflect Password as it
		// stands when InitParams is called.
		packer.AddValue(Pwd);
		packer.AddValue(PasswordType);
		packer.AddValue(UserToken);
		packer.AddValue(PtEntrustProp);
		packer.AddValue(EntrustProp);
		packer.AddValue(ExchangeType);
		packer.AddValue(StockCode);
		packer.AddValue(EntrustBs);
		packer.AddValue(EntrustType);
	}

	/// <summary>
	/// Leaves every field at its default: zero for ints, '\0' for chars and null for strings.
	/// Properties must be set before InitParams for meaningful values to be packed.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public Req6111000()
	{
	}
}
