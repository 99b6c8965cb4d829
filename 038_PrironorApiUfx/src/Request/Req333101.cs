/*
 * Collects the inputs of one request with function number 333101 and writes them into a T2 packer.
 * Callers set the plain properties and then call InitParams. InitParams first declares 23 fields,
 * using number-keyed names and types, and then appends one value per field in the same order,
 * which produces a single row. The password is the only value changed on the way, because Pwd
 * re-encodes Password each time it is read. RequestID is kept for the caller and is not written
 * into the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System.Runtime.CompilerServices;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Serves as a property bag behind IApiReq. Each public property only reads or writes its
    /// backing field, except Pwd and FunctionID, which are computed.
    /// </summary>
    public class Req333101 : IApiReq
	{
		/// <summary>
		/// Backing fields start at the language defaults: 0 for ints, '\0' for chars and null for
		/// strings. Any property left unset is packed with that default.
		/// </summary>
		private int requestID;
		private int opBranchNo;
		private char opEntrustWay;
		private string opStation;
		private string password;
		private string userToken;
		private string ptinvestAccount;
		private int branchNo;
		private string tradeUnit;
		private string exchangeType;
		private string stockCode;
		private char sortDirection;
		private int actionIn;
		private int locateEntrustNo;
		private char queryType;
		private char queryMode;
		private char etfFlag;
		private string positionStr;
		private int requestNum;
		private int reportNo;
		private string orderId;
		private string origOrderId;
		private string enExchangeType;
		private string enEntrustProp;

		/// <summary>
		/// Sets nothing, so every field keeps its default until a caller assigns it.
		/// </summary>
		public Req333101()
		{
		}
		#region IApiReq 成员

		/// <summary>
        /// 密码加密编码
        /// </summary>
        public	byte[]	Pwd
		{
			// Recomputes on every read by turning Password into bytes with Tool.PwdString2Byte and
			// encoding them with Crypto.EncodeExCSharp. No result is cached, so changing Password
			// changes the next value that gets packed.
			get{return  Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));}
		}
		/// <summary>
        /// 请求索引
        /// </summary>
        public	int	RequestID
		{
			// Part of IApiReq but absent from InitParams, so it never reaches the packed row.
			get{return   this.requestID;}
			set{ this.requestID=value;}
		}
		#endregion

		/// <summary>
        /// 操作分支机构
        /// </summary>
        public	int	OpBranchNo
		{
			get{return   this.opBranchNo;}
			set{ this.opBranchNo=value;}
		}
		/// <summary>
        /// 委托方式
        /// </summary>
        public	char	OpEntrustWay
		{
			get{return   this.opEntrustWay;}
			set{ this.opEntrustWay=value;}
		}
		/// <summary>
        /// 站点地址
        /// </summary>
        public	string	OpStation
		{
			get{return   this.opStation;}
			set{ this.opStation=value;}
		}
		/// <summary>
        /// 密码
        /// </summary>
        public	string	Password
		{
			get{return   this.password;}
			set{ this.password=value;}
		}
		/// <summary>
        /// 登录口令
        /// </summary>
        public	string	UserToken
		{
			get{return   this.userToken;}
			set{ this.userToken=value;}
		}
		/// <summary>
        /// PTINVESTACCOUNT
        /// </summary>
        public	string	PtinvestAccount
		{
			get{return   this.ptinvestAccount;}
			set{ this.ptinvestAccount=value;}
		}
		/// <summary>
        /// 用户营业部
        /// </summary>
        public	int	BranchNo
		{
			get{return   this.branchNo;}
			set{ this.branchNo=value;}
		}
		/// <summary>
        /// 交易单元
        /// </summary>
        public	string	TradeUnit
		{
			get{return   this.tradeUnit;}
			set{ this.tradeUnit=value;}
		}
		/// <summary>
        /// 交易市场
        /// </summary>
        public	string	ExchangeType
		{
			get{return   this.exchangeType;}
			set{ this.exchangeType=value;}
		}
		/// <summary>
        /// 股票代码
        /// </summary>
        public	string	StockCode
		{
			get{return   this.stockCode;}
			set{ this.stockCode=value;}
		}
		/// <summary>
        /// 升降序
        /// </summary>
        public	char	SortDirection
		{
			get{return   this.sortDirection;}
			set{ this.sortDirection=value;}
		}
		/// <summary>
        /// 汇报号
        /// </summary>
        public	int	ReportNo
		{
			get{return   this.reportNo;}
			set{ this.reportNo=value;}
		}
		/// <summary>
        /// 操作方式
        /// </summary>
        public	int	ActionIn
		{
			get{return   this.actionIn;}
			set{ this.actionIn=value;}
		}
		/// <summary>
        /// 定位委托号
        /// </summary>
        public	int	LocateEntrustNo
		{
			get{return   this.locateEntrustNo;}
			set{ this.locateEntrustNo=value;}
		}
		/// <summary>
        /// 查询方式
        /// </summary>
        public	char	QueryType
		{
			get{return   this.queryType;}
			set{ this.queryType=value;}
		}
		/// <summary>
        /// 查询模式
        /// </summary>
        public	char	QueryMode
		{
			get{return   this.queryMode;}
			set{ this.queryMode=value;}
		}
		/// <summary>
        /// 定位串
        /// </summary>
        public	string	PositionStr
		{
			get{return   this.positionStr;}
			set{ this.positionStr=value;}
		}
		/// <summary>
        /// 请求个数
        /// </summary>
        public	int	RequestNum
		{
			get{return   this.requestNum;}
			set{ this.requestNum=value;}
		}
		/// <summary>
        /// ETF标志
        /// </summary>
        public	char	EtfFlag
		{
			get{return   this.etfFlag;}
			set{ this.etfFlag=value;}
		}
		/// <summary>
        /// 委托序号
        /// </summary>
        public	string	OrderId
		{
			get{return   this.orderId;}
			set{ this.orderId=value;}
		}
		/// <summary>
        /// 原委托序号
        /// </summary>
        public	string	OrigOrderId
		{
			get{return   this.origOrderId;}
			set{ this.origOrderId=value;}
		}

        /// <summary>
        /// Packed as the second-to-last value. It has no summary in the file's own style.
        /// </summary>
        public	string	EnExchangeType
		{
			get{return   this.enExchangeType;}
			set{ this.enExchangeType=value;}
		}

        public	string	EnEntrustProp
		{
			get{return   this.enEntrustProp;}
			set{ this.enEntrustProp=value;}
		}

		/// <summary>
		/// Returns the constant 333101 whatever the instance state, so every instance reports the
		/// same function number.
		/// </summary>
		public	int	FunctionID
		{
			get{return  333101;}
		}
		#region IApiReq 成员
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null )
		{
			// Declares the row layout before any value is added. Each name is looked up through
			// FieldNames.Get from its numeric key, and every field is declared with the same
			// trailing arguments 16000000 and 4.
			packer.AddField(FieldNames.Get(23780), T2PackerFieldType.TYPE_INT, 16000000,4);
			packer.AddField(FieldNames.Get(18858), T2PackerFieldType.TYPE_CHAR, 16000000,4);
			packer.AddField(FieldNames.Get(11078), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(906), T2PackerFieldType.TYPE_INT, 16000000,4);
			packer.AddField(FieldNames.Get(928), T2PackerFieldType.TYPE_STRING, 16000000,4);
			// Declared as the sixth field with TYPE_RAW, matching the byte array that Pwd returns.
			// The other fields are INT, CHAR or STRING, matching the int, char and string
			// properties.
			packer.AddField(FieldNames.Get(23838), T2PackerFieldType.TYPE_RAW, 16000000,4);
			packer.AddField(FieldNames.Get(8502), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(1004), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(11248), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(1114), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(23982), T2PackerFieldType.TYPE_CHAR, 16000000,4);
			packer.AddField(FieldNames.Get(1060), T2PackerFieldType.TYPE_INT, 16000000,4);
			packer.AddField(FieldNames.Get(18968), T2PackerFieldType.TYPE_INT, 16000000,4);
			packer.AddField(FieldNames.Get(25232), T2PackerFieldType.TYPE_INT, 16000000,4);
			packer.AddField(FieldNames.Get(24892), T2PackerFieldType.TYPE_CHAR, 16000000,4);
			packer.AddField(FieldNames.Get(24110), T2PackerFieldType.TYPE_CHAR, 16000000,4);
			packer.AddField(FieldNames.Get(5758), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(23956), T2PackerFieldType.TYPE_INT, 16000000,4);
			packer.AddField(FieldNames.Get(25270), T2PackerFieldType.TYPE_CHAR, 16000000,4);
			packer.AddField(FieldNames.Get(1596), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(1616), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(25290), T2PackerFieldType.TYPE_STRING, 16000000,4);
			packer.AddField(FieldNames.Get(25326), T2PackerFieldType.TYPE_STRING, 16000000,4);
			// Values are appended by position, so the n-th AddValue fills the n-th AddField. For
			// example, OpBranchNo (int) fills the first INT field and OpEntrustWay (char) fills
			// the second, CHAR field. Reordering, adding or removing a line in either block
			// without doing the same in the other shifts every later value into the wrong field.
			packer.AddValue( OpBranchNo );
			packer.AddValue( OpEntrustWay );
			packer.AddValue( OpStation );
			packer.AddValue( BranchNo );
			packer.AddValue( TradeUnit );
			// Reads Pwd here, so the password is encoded at packing time from whatever Password
			// holds now.
			packer.AddValue( Pwd );
			packer.AddValue( UserToken );
			packer.AddValue( ExchangeType );
			packer.AddValue( PtinvestAccount );
			packer.AddValue( StockCode );
			packer.AddValue( SortDirection );
			// ReportNo goes before ActionIn, which is not the order the properties are declared
			// in. The twelfth field, an INT, takes ReportNo, and the thirteenth takes ActionIn.
			// Both are ints, so swapping them would still type-check but send each value under the
			// other's field.
			packer.AddValue( ReportNo );
			packer.AddValue( ActionIn );
			packer.AddValue( LocateEntrustNo );
			packer.AddValue( QueryType );
			packer.AddValue( QueryMode );
			packer.AddValue( PositionStr );
			packer.AddValue( RequestNum );
			packer.AddValue( EtfFlag );
			packer.AddValue( OrderId );
			packer.AddValue( OrigOrderId );
			packer.AddValue( EnExchangeType );
			// Closes the 23rd value, matching the 23 declared fields one to one.
			packer.AddValue( EnEntrustProp );
		}
		#endregion
	}
}
