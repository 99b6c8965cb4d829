/*
 * Holds the inputs of one 8020012 request (the number in the class name) as settable properties
 * and writes them into an IT2Packer in a fixed layout. The caller sets the properties and then
 * calls InitParams. InitParams first declares 25 field descriptors and then appends 25 values in
 * the same positional order, so the nth value lands in the nth declared field. RequestID is stored
 * but never packed. The password is packed only as the bytes that Pwd derives from Password when
 * InitParams reads it.
 */
using System.Runtime.CompilerServices;

using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	/// <summary>
	/// 委托成分股查询
	/// </summary>
	public class Req8020012 : IApiReq {
		#region InnerMembers
		#region Fields
		/// <summary>
		/// Backing storage for the properties below. Each field keeps its default (0, '\0' or null)
		/// until its setter runs, and InitParams packs whatever values the fields hold when it
		/// runs.
		/// </summary>
		int requestId;
		int opBranchNo;
		char opEntrustWay;
		string opStation;
		string operatorNo;
		char operatorKind;
		/// <summary>
		/// Kept exactly as set; nothing in this class transforms it until Pwd is read.
		/// </summary>
		string password;
		string userToken;
		int branchNo;
		string traderAccount;
		string traderId;
		string exchangeType;
		string futuCode;
		string enEntrustStatus;
		char sortDirection;
		int entrustNo;
		char entrustType;
		int requestNum;
		string positionStr;
		int directNo;
		string arbitCode;
		char weaveType;
		char retransType;
		int entrustSerialNo;
		string ptcombiNo;
		int initDate;
		#endregion Fields
		#region Properties
		 /// <summary>
		 /// 请求号
		 /// </summary>
		 public int RequestID {
			// NoInlining stops the JIT from inlining this accessor. The same attribute is on every
			// accessor, on Pwd, on FunctionID and on InitParams, so each one stays a separate
			// method call.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return requestId; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				// Only stored here; InitParams never reads RequestID.
				requestId = value;
			}

		}

		 /// <summary>
		 /// 操作分支
		 /// </summary>
		 public int OpBranchNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return opBranchNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				opBranchNo = value;
			}

		}

		 /// <summary>
		 /// 操作方式
		 /// </summary>
		 public char OpEntrustWay {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return opEntrustWay; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				opEntrustWay = value;
			}

		}

		 /// <summary>
		 /// 站点地址
		 /// </summary>
		 public string OpStation {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return opStation; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				opStation = value;
			}

		}

		 /// <summary>
		 /// 操作员
		 /// </summary>
		 public string OperatorNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return operatorNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				operatorNo = value;
			}

		}

		 /// <summary>
		 /// 操作类型
		 /// </summary>
		 public char OperatorKind {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return operatorKind; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				operatorKind = value;
			}

		}

		 /// <summary>
		 /// 操作员密码
		 /// </summary>
		 public string Password {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return password; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				// Setting a new Password changes what Pwd returns on its next read, because Pwd
				// rebuilds its bytes from this value every time.
				password = value;
			}

		}

		 /// <summary>
		 /// 用户令牌
		 /// </summary>
		 public string UserToken {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return userToken; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				userToken = value;
			}

		}

		 /// <summary>
		 /// 客户分支
		 /// </summary>
		 public int BranchNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return branchNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				branchNo = value;
			}

		}

		 /// <summary>
		 /// 客户账户
		 /// </summary>
		 public string TraderAccount {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return traderAccount; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				traderAccount = value;
			}

		}

		 /// <summary>
		 /// 交易帐户
		 /// </summary>
		 public string TraderId {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return traderId; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				traderId = value;
			}

		}

		 /// <summary>
		 /// 交易所
		 /// </summary>
		 public string ExchangeType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return exchangeType; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				exchangeType = value;
			}

		}

		 /// <summary>
		 /// 合约
		 /// </summary>
		 public string FutuCode {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return futuCode; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				futuCode = value;
			}

		}

		 /// <summary>
		 /// 委托状态
		 /// </summary>
		 public string EnEntrustStatus {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return enEntrustStatus; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				enEntrustStatus = value;
			}

		}

		 /// <summary>
		 /// 排序方向
		 /// </summary>
		 public char SortDirection {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return sortDirection; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				sortDirection = value;
			}

		}

		 /// <summary>
		 /// 委托序号
		 /// </summary>
		 public int EntrustNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return entrustNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				entrustNo = value;
			}

		}

		 /// <summary>
		 /// 委托类型
		 /// </summary>
		 public char EntrustType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return entrustType; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				entrustType = value;
			}

		}

		 /// <summary>
		 /// 请求行数
		 /// </summary>
		 public int RequestNum {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return requestNum; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				requestNum = value;
			}

		}

		 /// <summary>
		 /// 定位串
		 /// </summary>
		 public string PositionStr {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return positionStr; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				positionStr = value;
			}

		}

		 /// <summary>
		 /// 定位方向
		 /// </summary>
		 public int DirectNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return directNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				directNo = value;
			}

		}

		 /// <summary>
		 /// 套利代码
		 /// </summary>
		 public string ArbitCode {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return arbitCode; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				arbitCode = value;
			}

		}

		 /// <summary>
		 /// 编织类型
		 /// </summary>
		 public char WeaveType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return weaveType; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				weaveType = value;
			}

		}

		 /// <summary>
		 /// 转报类型
		 /// </summary>
		 public char RetransType {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return retransType; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				retransType = value;
			}

		}

		 /// <summary>
		 /// 成交序号号
		 /// </summary>
		 public int EntrustSerialNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return entrustSerialNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				entrustSerialNo = value;
			}

		}

		 /// <summary>
		 /// 组合编号
		 /// </summary>
		 public string PtcombiNo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ptcombiNo; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				ptcombiNo = value;
			}

		}

		 /// <summary>
		 /// 初始日期
		 /// </summary>
		 public int InitDate {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return initDate; }

			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				initDate = value;
			}

		}

		#endregion Properties

		#region LocalProperties
		/// <summary>
		/// Read-only and never cached. Each read passes Password through Tool.PwdString2Byte and
		/// then hands those bytes to Crypto.EncodeExCSharp.
		/// </summary>
		public byte[] Pwd {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));}
		}

		/// <summary>
		/// A constant equal to the number in the class name; it does not depend on any property.
		/// </summary>
		public int FunctionID {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 8020012; }
		}
		#endregion LocalProperties
		#endregion InnerMembers
		#region Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null) {
			// All descriptors are declared before any value is added. These 25 AddField calls fix
			// each column's position and type, and the AddValue calls below must follow the same
			// order one to one. Every descriptor passes the same two trailing arguments.
			packer.AddField("4216@-665183", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("3575@-593877", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("39536556@-661894", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("49@-666632", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("4610@-663479", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The only TYPE_RAW column. It pairs with the sixth value, the byte array from Pwd, so
			// the Password string itself is never added.
			packer.AddField("2420@-601394", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("596520524@-665840", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("87203509@-596498", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("686228285@-592301", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("34@-661299", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("7001@-660341", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("12@-594929", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("50403@-598815", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("3753@-602141", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The 15th descriptor, TYPE_INT, which receives EntrustNo, the 15th value.
			packer.AddField("6053@-664058", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("31393@-592574", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("82102329@-660882", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("369456937@-597549", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("8257@-660010", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("91@-598713", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("9557@-600598", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("104817337@-595630", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("904859611@-602095", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("65260@-659248", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("02627247@-665180", T2PackerFieldType.TYPE_INT, 16000000, 4);
			/// 添加请求数值
			packer.AddValue(this.OpBranchNo);
			// Values match descriptors purely by position. OpBranchNo (int) filled the first
			// TYPE_INT column, and this char goes into the second, TYPE_CHAR, column. Adding,
			// removing or reordering a value without the same change to the AddField list shifts
			// every later value into a column of the wrong type.
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.OperatorNo);
			packer.AddValue(this.OperatorKind);
			// Reading Pwd here runs the encoding at this moment, so the packed bytes come from
			// whatever Password holds when InitParams is called.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.TraderAccount);
			packer.AddValue(this.TraderId);
			packer.AddValue(this.ExchangeType);
			packer.AddValue(this.FutuCode);
			packer.AddValue(this.EnEntrustStatus);
			// Trace of the pairing: values 14 to 16 are SortDirection (char), EntrustNo (int) and
			// EntrustType (char), matching the CHAR, INT and CHAR descriptors declared 14th to
			// 16th.
			packer.AddValue(this.SortDirection);
			packer.AddValue(this.EntrustNo);
			packer.AddValue(this.EntrustType);
			// RequestNum is the 17th value and goes into the 17th descriptor, TYPE_INT.
			// PositionStr and DirectNo follow it into the STRING and INT columns declared 18th and
			// 19th.
			packer.AddValue(this.RequestNum);
			packer.AddValue(this.PositionStr);
			packer.AddValue(this.DirectNo);
			packer.AddValue(this.ArbitCode);
			// WeaveType and RetransType are the 21st and 22nd values, matching the two consecutive
			// TYPE_CHAR descriptors declared in those positions.
			packer.AddValue(this.WeaveType);
			packer.AddValue(this.RetransType);
			packer.AddValue(this.EntrustSerialNo);
			packer.AddValue(this.PtcombiNo);
			// InitDate is the 25th and last value and fills the final TYPE_INT descriptor. After
			// it, every declared column has exactly one value.
			packer.AddValue(this.InitDate);
		}
		#endregion Methods
	}
}
