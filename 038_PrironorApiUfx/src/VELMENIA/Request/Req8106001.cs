/*
 * Holds the inputs of request 8106001, a query of orders tied to a securities account, and writes
 * them into an IT2Packer. Callers set the properties and then call InitParams. InitParams first
 * declares twenty-five named fields and then appends twenty-five values in the same order, so each
 * value lines up with the field declared at the same position. The password is not packed as
 * typed: the Pwd property turns Password into bytes and encodes them each time it is read.
 * RequestID and FunctionID are exposed but are not written by InitParams.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    ///<summary>
    ///证券账户对应的委托情况查询
    ///</summary>
    public class Req8106001: IApiReq
    {
        /// <summary>
        /// Kept on the object but never packed; InitParams writes no field for it.
        /// </summary>
        private int requestID;
        ///<summary>
        ///*系统响应编号
        ///</summary>
        public int RequestID
        {
            // Every accessor in this class carries NoInlining, which stops the JIT from inlining
            // it, so each read or write stays a real method call.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return requestID;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {requestID=value;}
        }
        /// <summary>
        /// The operator fields from here to UserToken are packed first, as op_branch_no,
        /// op_entrust_way, op_station, operator_no, operator_kind, vc_pwd and user_token; an int
        /// left unset goes out as 0.
        /// </summary>
        private int opBranchNo;
        ///<summary>
        ///*操作者营业部代码
        ///</summary>
        public int OpBranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return opBranchNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {opBranchNo=value;}
        }
        /// <summary>
        /// Char properties are packed as TYPE_CHAR. If never set they hold '\0', and InitParams
        /// still sends that value because it packs every field without checks.
        /// </summary>
        private char opEntrustWay;
        ///<summary>
        ///*委托方式
        ///</summary>
        public char OpEntrustWay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return opEntrustWay;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {opEntrustWay=value;}
        }
        /// <summary>
        /// A string left unset is null and is handed to AddValue unchanged.
        /// </summary>
        private string opStation;
        ///<summary>
        ///*站点地址
        ///</summary>
        public string OpStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return opStation;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {opStation=value;}
        }
        private string operatorNo;
        ///<summary>
        ///*操作员代码
        ///</summary>
        public string OperatorNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return operatorNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {operatorNo=value;}
        }
        private char operatorKind;
        ///<summary>
        ///*操作端类型
        ///</summary>
        public char OperatorKind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return operatorKind;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {operatorKind=value;}
        }
        /// <summary>
        /// Not packed directly: InitParams packs Pwd, which derives its bytes from this value,
        /// under the field vc_pwd.
        /// </summary>
        private string password;
        ///<summary>
        ///*交易密码
        ///</summary>
        public string Password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return password;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {password=value;}
        }
        private string userToken;
        ///<summary>
        ///*权限校验码
        ///</summary>
        public string UserToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return userToken;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {userToken=value;}
        }
        private int branchNo;
        ///<summary>
        ///营业部代码
        ///</summary>
        public int BranchNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return branchNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {branchNo=value;}
        }
        /// <summary>
        /// Packed under the field name fund_account, not under a name derived from this property.
        /// </summary>
        private string traderAccount;
        ///<summary>
        ///*资金账户
        ///</summary>
        public string TraderAccount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return traderAccount;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {traderAccount=value;}
        }
        /// <summary>
        /// Packed under the field name trdacct.
        /// </summary>
        private string traderId;
        ///<summary>
        ///*席位号交易账户
        ///</summary>
        public string TraderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return traderId;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {traderId=value;}
        }
        private string exchangeType;
        ///<summary>
        ///*交易所类型，参考交易所类型表
        ///</summary>
        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return exchangeType;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {exchangeType=value;}
        }
        /// <summary>
        /// Packed under the field name stock_code.
        /// </summary>
        private string futuCode;
        ///<summary>
        ///证券代码
        ///</summary>
        public string FutuCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return futuCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {futuCode=value;}
        }
        /// <summary>
        /// Sent as one string under entrust_status, exactly as set; the class does not split or
        /// check the listed status letters.
        /// </summary>
        private string enEntrustStatus;
        ///<summary>
        ///*委托状态（5, 6, 2, a, 8, 9, b），参考委托状态（EnEntrustStatus）
        ///</summary>
        public string EnEntrustStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return enEntrustStatus;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {enEntrustStatus=value;}
        }
        /// <summary>
        /// Sent as TYPE_CHAR under sort_direction. Per its summary, '0' asks for ascending and '1'
        /// for descending entrust numbers; no other value is rejected here.
        /// </summary>
        private char sortDirection;
        ///<summary>
        ///*委托编号排序方向，0：升序排,1：降序排
        ///</summary>
        public char SortDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return sortDirection;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {sortDirection=value;}
        }
        private int entrustNo;
        ///<summary>
        ///*委托编号
        ///</summary>
        public int EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return entrustNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {entrustNo=value;}
        }
        private char entrustType;
        ///<summary>
        ///*委托类型
        ///</summary>
        public char EntrustType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return entrustType;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {entrustType=value;}
        }
        /// <summary>
        /// The 10 to 250 range in the summary is not enforced: any int, including 0 or a negative
        /// number, is packed as given.
        /// </summary>
        private int requestNum;
        ///<summary>
        ///*请求笔数，数值范围10-250，根据不同类别请求时，最大值可能会不一样
        ///</summary>
        public int RequestNum
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return requestNum;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {requestNum=value;}
        }
        /// <summary>
        /// Packed as position_str. The summary says it is normally left empty, and a null left here
        /// is passed through as is.
        /// </summary>
        private string positionStr;
        ///<summary>
        ///*定飞反查标志 ,主要用于定飞反馈确认，正常情况下传空
        ///</summary>
        public string PositionStr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return positionStr;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {positionStr=value;}
        }
        private int directNo;
        ///<summary>
        ///委托序号
        ///</summary>
        public int DirectNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return directNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {directNo=value;}
        }
        private string arbitCode;
        ///<summary>
        ///仲裁指令代码
        ///</summary>
        public string ArbitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return arbitCode;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {arbitCode=value;}
        }
        /// <summary>
        /// Packed as TYPE_CHAR, so setting '2' sends the single character '2', not the number 2.
        /// </summary>
        private char weaveType;
        ///<summary>
        ///编制类型，参考编制类型（WeaveType）1：网上 2：柜台编制 3：电话委托 4：备份 5：读库 6：划款
        ///</summary>
        public char WeaveType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return weaveType;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {weaveType=value;}
        }
        /// <summary>
        /// Packed as retrans_type; values other than 'Y' and 'N' are not filtered by this class.
        /// </summary>
        private char retransType;
        ///<summary>
        ///Y：委托重发 N,不予处理
        ///</summary>
        public char RetransType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return retransType;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {retransType=value;}
        }
        private int entrustSerialNo;
        ///<summary>
        ///服务器委托序号
        ///</summary>
        public int EntrustSerialNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return entrustSerialNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {entrustSerialNo=value;}
        }
        private string ptcombiNo;
        ///<summary>
        ///席位代码
        ///</summary>
        public string PtcombiNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return ptcombiNo;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {ptcombiNo=value;}
        }
        /// <summary>
        /// Last field packed, as init_date of type TYPE_INT.
        /// </summary>
        private int initDate;
        ///<summary>
        ///初始化日期
        ///</summary>
        public int InitDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {return initDate;}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {initDate=value;}
        }

        /// <summary>
        /// Computed on every read, so a change to Password is reflected the next time InitParams
        /// runs. The string goes through Tool.PwdString2Byte, that result goes through
        /// Crypto.EncodeExCSharp, and the returned byte array is packed as TYPE_RAW.
        /// </summary>
        public byte[] Pwd { [MethodImpl(MethodImplOptions.NoInlining)] get{return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));} }

        /// <summary>
        /// Fixed at 8106001 for every instance and not written into the packer by InitParams.
        /// </summary>
        public int FunctionID { [MethodImpl(MethodImplOptions.NoInlining)] get{return 8106001;} }

		/// <summary>
		/// Fills the packer in two passes, all field declarations and then all values. Call it
		/// after the properties are set, because it reads each of them once at call time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitParams(IT2Packer packer, IT2DataHandler t2=null)
		{
			// Each declaration passes the same two trailing arguments, 16000000 and 4; only the
			// name and the type differ between fields.
			packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR,16000000,4);
			// The password field is TYPE_RAW because the value added for it is the byte array from
			// Pwd, not a string.
			packer.AddField("vc_pwd",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("trdacct",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("entrust_status",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("sort_direction",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("entrust_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("entrust_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("direct_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("arbit_code",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("weave_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("retrans_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("entrust_serial_no",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("ptcombi_no",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("init_date",T2PackerFieldType.TYPE_INT,16000000,4);
		
			// Values must follow exactly the declaration order above. For example, the sixth value
			// is Pwd because the sixth field is vc_pwd. Inserting, removing or reordering a line
			// in one block without the matching change in the other shifts every later value under
			// the wrong field name and type.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			packer.AddValue(OperatorKind);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(BranchNo);
			packer.AddValue(TraderAccount);
			packer.AddValue(TraderId);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(EnEntrustStatus);
			// SortDirection is a char and matches the TYPE_CHAR declaration of sort_direction;
			// passing an int or a string here would no longer match its declared type.
			packer.AddValue(SortDirection);
			packer.AddValue(EntrustNo);
			packer.AddValue(EntrustType);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
			packer.AddValue(DirectNo);
			packer.AddValue(ArbitCode);
			packer.AddValue(WeaveType);
			packer.AddValue(RetransType);
			packer.AddValue(EntrustSerialNo);
			packer.AddValue(PtcombiNo);
			// The twenty-fifth value closes the list and nothing is added after it. A new field
			// therefore needs both an AddField line and an AddValue line at the same position.
			packer.AddValue(InitDate);
			
		}
    }
}
