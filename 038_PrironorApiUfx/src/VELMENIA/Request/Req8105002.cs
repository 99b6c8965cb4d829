/*
 * Holds the inputs for one request and writes them into a T2 packer as a single row. Callers set
 * the public properties first, then call InitParams. InitParams declares the field layout, then
 * adds one value per field in the same positional order, so the packed row is only correct while
 * both sequences line up. The password is never packed as text: the Pwd property turns it into
 * encoded bytes each time it is read, and those bytes go into the packet. RequestID is kept on the
 * object but is not part of the packed row, and FunctionID returns a constant.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
	using Prironor.Api.Ufx.Comm;
	using Prironor.Api.Ufx.Extend;
	using Prironor.Api.Ufx.Impl;
	using Prironor.Api.Ufx.T2Conn;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Implements IApiReq as a plain value holder. Every setter stores the value exactly as given,
	/// with no range, null or format check, so any validation has to happen before the values reach
	/// this class or on the side that reads the packet.
	/// </summary>
	public class Req8105002 : IApiReq
	{
		/// <summary>
		/// The only backing field whose value InitParams never packs; it is reached only through
		/// RequestID.
		/// </summary>
		private int _requestId;

		/// <summary>
		/// Each remaining field backs the property of the same name. A field that is never set
		/// keeps its C# default (0 for int and double, '\0' for char, null for string), and
		/// InitParams packs that default like any other value.
		/// </summary>
		private int _opBranchNo;

		private char _opEntrustWay;

		private string _opStation;

		private int _branchNo;

		private string _traderAccount;

		private string _operatorNo;

		/// <summary>
		/// Keeps the password as plain text, exactly as set; only the encoded form produced by Pwd
		/// is written to the packet.
		/// </summary>
		private string _password;

		private char _passwordType;

		private string _userToken;

		private string _traderId;

		private string _prodAccount;

		private string _exchangeType;

		private char _weaveType;

		private string _arbitCode;

		private string _futuCode;

		private string _secondCode;

		private char _entrustBs;

		private char _futuresDirection;

		private char _hedgeType;

		private int _entrustAmount;

		private double _futuEntrustPrice;

		private double _springPrice;

		private string _ptEntrustProp;

		private char _timeCondition;

		private char _volumeCondition;

		private int _fexMinVolume;

		private int _validDate;

		private int _directNo;

		private string _ptcombiNo;

		private string _ptEntrustReference;

		private char _todayFlag;

		private string _telePhone;

		private char _manualOrderIndicator;

		private string _mifidAlgorithmId;

		private int _mifidAlgorithmIdType;

		public int RequestID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _requestId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_requestId = value;
			}
		}

		public int OpBranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _opBranchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_opBranchNo = value;
			}
		}

		public char OpEntrustWay
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _opEntrustWay;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_opEntrustWay = value;
			}
		}

		public string OpStation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _opStation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_opStation = value;
			}
		}

		public int BranchNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _branchNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_branchNo = value;
			}
		}

		public string TraderAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _traderAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_traderAccount = value;
			}
		}

		public string OperatorNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _operatorNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_operatorNo = value;
			}
		}

		public string Password
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _password;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_password = value;
			}
		}

		public char PasswordType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _passwordType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_passwordType = value;
			}
		}

		public string UserToken
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _userToken;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_userToken = value;
			}
		}

		public string TraderId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _traderId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_traderId = value;
			}
		}

		public string ProdAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _prodAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_prodAccount = value;
			}
		}

		public string ExchangeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _exchangeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_exchangeType = value;
			}
		}

		public char WeaveType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _weaveType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_weaveType = value;
			}
		}

		public string ArbitCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _arbitCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_arbitCode = value;
			}
		}

		public string FutuCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuCode = value;
			}
		}

		public string SecondCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _secondCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_secondCode = value;
			}
		}

		public char EntrustBs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _entrustBs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_entrustBs = value;
			}
		}

		public char FuturesDirection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuresDirection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuresDirection = value;
			}
		}

		public char HedgeType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _hedgeType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_hedgeType = value;
			}
		}

		public int EntrustAmount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _entrustAmount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_entrustAmount = value;
			}
		}

		public double FutuEntrustPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _futuEntrustPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_futuEntrustPrice = value;
			}
		}

		public double SpringPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _springPrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_springPrice = value;
			}
		}

		public string PtEntrustProp
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ptEntrustProp;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ptEntrustProp = value;
			}
		}

		public char TimeCondition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _timeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_timeCondition = value;
			}
		}

		public char VolumeCondition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _volumeCondition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_volumeCondition = value;
			}
		}

		public int FexMinVolume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _fexMinVolume;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_fexMinVolume = value;
			}
		}

		public int ValidDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _validDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_validDate = value;
			}
		}

		public int DirectNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _directNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_directNo = value;
			}
		}

		public string PtcombiNo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ptcombiNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ptcombiNo = value;
			}
		}

		public string PtEntrustReference
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ptEntrustReference;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ptEntrustReference = value;
			}
		}

		public char TodayFlag
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _todayFlag;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_todayFlag = value;
			}
		}

		/// <summary>
		/// TelePhone is declared here between TodayFlag and ManualOrderIndicator, yet InitParams
		/// packs its value last, after MifidAlgorithmIdType. The order of properties in this class
		/// therefore says nothing about their order in the packet.
		/// </summary>
		public string TelePhone
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _telePhone;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_telePhone = value;
			}
		}

		public char ManualOrderIndicator
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _manualOrderIndicator;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_manualOrderIndicator = value;
			}
		}

		public string MifidAlgorithmId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _mifidAlgorithmId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_mifidAlgorithmId = value;
			}
		}

		public int MifidAlgorithmIdType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _mifidAlgorithmIdType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_mifidAlgorithmIdType = value;
			}
		}

		/// <summary>
		/// Builds a new byte array on every read. Tool.PwdString2Byte turns Password into bytes,
		/// then Crypto.EncodeExCSharp encodes them. There is no setter and no caching, so a change
		/// to Password shows up on the next read. The result fills the single TYPE_RAW field in
		/// InitParams.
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
		/// Returns 8105002 on every read, the same digits that appear in the class name, and does
		/// not depend on any property value.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 8105002;
			}
		}

		/// <summary>
		/// Writes one row in two passes: 35 AddField calls declare each field's name and type, then
		/// 35 AddValue calls supply the values in the same order. The pairing is by position only.
		/// Inserting, removing or moving a line in one pass without the matching line in the other
		/// shifts every later value into the wrong field. Each field name is fetched from
		/// StringPool by number, and every field passes the same two trailing size arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Each declared type must match the C# type of the value added at the same position
			// further down. Every int, char, string, double and byte[] value lines up in turn with
			// TYPE_INT, TYPE_CHAR, TYPE_STRING, TYPE_DOUBLE or TYPE_RAW.
			packer.AddField(StringPool.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(22970), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(2080), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The seventh field is the only TYPE_RAW one. It is paired with the byte array from
			// Pwd, not with a string.
			packer.AddField(StringPool.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(StringPool.Get(23808), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(2436), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(2458), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(1004), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(3332), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(3356), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(3386), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(2568), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(2606), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The twentieth field is TYPE_INT and receives EntrustAmount, the twentieth value
			// added below.
			packer.AddField(StringPool.Get(1460), T2PackerFieldType.TYPE_INT, 16000000, 4);
			// The only two TYPE_DOUBLE fields, declared back to back. They are filled by
			// FutuEntrustPrice and SpringPrice, the only double values in the class.
			packer.AddField(StringPool.Get(3060), T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField(StringPool.Get(3412), T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField(StringPool.Get(2362), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(2702), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(2666), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(3166), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(15078), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(2186), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(StringPool.Get(2320), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(2208), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Two consecutive TYPE_CHAR fields, the 31st and 32nd. They receive TodayFlag and
			// ManualOrderIndicator, in that order.
			packer.AddField(StringPool.Get(23252), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(24158), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(StringPool.Get(24206), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(StringPool.Get(24246), T2PackerFieldType.TYPE_INT, 16000000, 4);
			// The 35th and last field is TYPE_STRING and pairs with TelePhone, the final AddValue.
			packer.AddField(StringPool.Get(19122), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The values start here, in exactly the order of the fields above. OpBranchNo fills
			// the first TYPE_INT field and OpEntrustWay fills the first TYPE_CHAR field.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TraderAccount);
			packer.AddValue(OperatorNo);
			// Reading Pwd here runs the encoding at pack time, so the bytes reflect whatever
			// Password holds when InitParams is called. The seventh value lands in the seventh
			// field, the TYPE_RAW one.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(ExchangeType);
			// WeaveType is the thirteenth value. It fills the thirteenth field, a TYPE_CHAR, which
			// sits between the string fields around it.
			packer.AddValue(WeaveType);
			packer.AddValue(ArbitCode);
			packer.AddValue(FutuCode);
			packer.AddValue(SecondCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			// EntrustAmount is the twentieth value, so it fills the twentieth field, a TYPE_INT.
			// The four values before it run OpBranchNo through HedgeType as int, char, string,
			// int, string, string, raw, char, then strings and chars.
			packer.AddValue(EntrustAmount);
			packer.AddValue(FutuEntrustPrice);
			packer.AddValue(SpringPrice);
			packer.AddValue(PtEntrustProp);
			packer.AddValue(TimeCondition);
			packer.AddValue(VolumeCondition);
			// FexMinVolume, ValidDate and DirectNo are the 26th to 28th values and match three
			// consecutive TYPE_INT fields.
			packer.AddValue(FexMinVolume);
			packer.AddValue(ValidDate);
			packer.AddValue(DirectNo);
			packer.AddValue(PtcombiNo);
			packer.AddValue(PtEntrustReference);
			// TodayFlag is the 31st value, and ManualOrderIndicator follows it; both are chars
			// matching the two TYPE_CHAR fields at those positions.
			packer.AddValue(TodayFlag);
			packer.AddValue(ManualOrderIndicator);
			// MifidAlgorithmId and MifidAlgorithmIdType are the 33rd and 34th values, a string
			// then an int, matching the TYPE_STRING and TYPE_INT fields declared at those
			// positions.
			packer.AddValue(MifidAlgorithmId);
			packer.AddValue(MifidAlgorithmIdType);
			// TelePhone is the 35th value and closes the row. Any value added after it without a
			// matching AddField above would leave the field and value counts unequal.
			packer.AddValue(TelePhone);
		}
	}
}
