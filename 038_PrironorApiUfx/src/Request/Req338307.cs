/*
 * Builds the request for function 338307: callers set the public properties, and InitParams writes
 * them into an IT2Packer as one row of fifteen typed fields. Each field name is read from
 * Protection.StringTable by index, and the values added afterwards follow the declared types in
 * the same order. The password is never packed as a string: the Pwd property converts Password to
 * bytes and encodes them, and InitParams packs that result as a raw field. The constructor calls
 * Protection.Runtime.Initialize, and FunctionID returns a fixed number.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Implements IApiReq through FunctionID, RequestID and InitParams.
	/// </summary>
	public class Req338307 : IApiReq
	{
		/// <summary>
		/// Plain backing field; RequestID is stored on the object, but InitParams does not write it
		/// into the packer.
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

		private int opBranchNo;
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

		private char opEntrustWay;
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

		private string opStation;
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

		private string operatorNo;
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

		/// <summary>
		/// Held as a string; InitParams never packs it directly and sends only the bytes that Pwd
		/// derives from it.
		/// </summary>
		private string password;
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

		private string userToken;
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

		private string ptinvestAccount;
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

		private int requestNum;
		public int RequestNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return requestNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				requestNum = value;
			}
		}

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

		private string clientId;
		public string ClientId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return clientId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				clientId = value;
			}
		}

		private string fundAccount;
		public string FundAccount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return fundAccount;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fundAccount = value;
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

		/// <summary>
		/// Computed on every read and not cached: Tool.PwdString2Byte turns Password into bytes and
		/// Crypto.EncodeExCSharp encodes them, so a later change to Password changes the next
		/// packed value. There is no setter.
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
		/// Runs Protection.Runtime.Initialize each time an instance is created, before any property
		/// can be set on it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Req338307()
		{
			Protection.Runtime.Initialize();
		}

		/// <summary>
		/// Fixed at 338307, the same number as in the class name; with no setter, every instance
		/// reports it.
		/// </summary>
		public int FunctionID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 338307;
			}
		}

		/// <summary>
		/// Declares all fifteen fields first and adds all fifteen values afterwards, in the same
		/// order field by field and type by type. For example, the third field is TYPE_CHAR and the
		/// third value is the char OpEntrustWay. Changing one list therefore means changing the
		/// other at the same position. The t2 argument is not read here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Every field gets the same two numeric arguments, 16000000 and 4; only the
			// string-table index and the type differ from field to field.
			packer.AddField(Protection.StringTable.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(23780), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(906), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(9286), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(928), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The eighth field is the only TYPE_RAW in the list, and it pairs with the eighth
			// value, the byte array from Pwd.
			packer.AddField(Protection.StringTable.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(5820), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(10602), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(3234), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(1206), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(23956), T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(5852), T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField(Protection.StringTable.Get(5758), T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values begin here, in the order of the fields above: string, int, char, string, int,
			// then the remaining ten.
			packer.AddValue(UserToken);
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(ClientId);
			packer.AddValue(FundAccount);
			// Reading Pwd at this point converts and encodes Password at packing time.
			packer.AddValue(Pwd);
			packer.AddValue(ExchangeType);
			packer.AddValue(FuturesAccount);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(RequestNum);
			packer.AddValue(FutuProductType);
			// PositionStr is the fifteenth value and matches the last declared field, a
			// TYPE_STRING.
			packer.AddValue(PositionStr);
		}
	}
}
