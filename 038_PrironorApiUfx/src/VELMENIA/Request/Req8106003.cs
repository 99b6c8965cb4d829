/*
 * Builds the request for function 8106003. Callers fill the public properties, and the T2 layer
 * reads FunctionID. InitParams writes one record into the supplied packer: it first declares
 * seventeen columns, then adds seventeen values in the same order. The operator password is never
 * sent as typed; the Pwd property derives an encoded byte array from it on each read, and that
 * array is packed as a raw field. RequestID is kept on the object, but InitParams does not pack
 * it.
 */
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// Plain request holder for IApiReq; its setters store whatever they are given without any
    /// checks.
    /// </summary>
    public class Req8106003 : IApiReq
    {
		/// <summary>
		/// 请求序列号
		/// </summary>
		/// <value>输入</value>
        public int RequestID { get; set; }

		/// <summary>
		/// 操作分支号
		/// </summary>
		/// <value>输入</value>
        public int OpBranchNo { get; set; }

		/// <summary>
		/// 委托方式
		/// </summary>
		/// <value>输入</value>
        public char OpEntrustWay { get; set; }

		/// <summary>
		/// 操作站点
		/// </summary>
		/// <value>输入</value>
        public string OpStation { get; set; }

		/// <summary>
		/// 操作员
		/// </summary>
		/// <value>输入</value>
        public string OperatorNo { get; set; }

		/// <summary>
		/// 操作员密码
		/// </summary>
		/// <value>输入</value>
        public string Password { get; set; }

		/// <summary>
		/// 登录标记
		/// </summary>
		/// <value>输入</value>
        public string UserToken { get; set; }

		/// <summary>
		/// 交易客户分支号
		/// </summary>
		/// <value>输入</value>
        public int BranchNo { get; set; }

		/// <summary>
		/// 资金帐号
		/// </summary>
		/// <value>输入</value>
        public string TraderAccount { get; set; }

		/// <summary>
		/// 交易代码
		/// </summary>
		/// <value>输入</value>
        public string TraderId { get; set; }

		/// <summary>
		/// 交易市场
		/// </summary>
		/// <value>输入</value>
        public string ExchangeType { get; set; }

		/// <summary>
		/// 合约代码
		/// </summary>
		/// <value>输入</value>
        public string FutuCode { get; set; }

		/// <summary>
		/// 买卖方向
		/// </summary>
		/// <value>输入</value>
        public char EntrustBs { get; set; }

		/// <summary>
		/// 排序方向
		/// </summary>
		/// <value>输入</value>
        public char SortDirection { get; set; }

		/// <summary>
		/// 查询方式
		/// </summary>
		/// <value>输入</value>
        public char QueryMode { get; set; }

		/// <summary>
		/// 请求条数
		/// </summary>
		/// <value>输入</value>
        public int RequestNum { get; set; }

		/// <summary>
		/// 投机套保
		/// </summary>
		/// <value>输入</value>
        public char HedgeFlag { get; set; }

		/// <summary>
		/// 定位串
		/// </summary>
		/// <value>输入</value>
        public string PositionStr { get; set; }

        /// <summary>
        /// 加密后的密码
        /// </summary>
        /// <value></value>
        public byte[] Pwd
        {
            // Recomputed on every read: Password is turned into bytes by Tool.PwdString2Byte and
            // then passed through Crypto.EncodeExCSharp. Changing Password does not alter bytes
            // already packed, but the next InitParams call picks up the new value.
            get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); }
        }

        /// <summary>
        /// 接口号
        /// </summary>
        /// <value></value>
        public int FunctionID
        {
            // Constant function number for this request type; it does not depend on any property.
            get { return 8106003; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包</param>
        /// <param name="t2"></param>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
			// All columns are declared before any value is added, and values are matched to
			// columns by position, so the AddValue calls below must keep this exact order. Every
			// column passes the same two trailing arguments.
			packer.AddField(	   "opbranch_no",	 Comm.T2PackerFieldType.TYPE_INT,	16000000,	4   );
			packer.AddField(	    "opentrustway",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			packer.AddField(	         "opstation",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "operator_no",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			// Declared as raw rather than string because the value supplied for it is the byte
			// array from Pwd.
			packer.AddField(	      "password",	Comm.T2PackerFieldType.TYPE_RAW,	16000000,	4   );
			packer.AddField(	    "user_token",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "branch_no",	Comm.T2PackerFieldType.TYPE_INT,	16000000,	4   );
			packer.AddField(	"trader_account",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "trader_id",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	 "exchange_type",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "futu_code",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	   "entrust_bs",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			packer.AddField(	"sort_direction",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			// Wire names are sent exactly as spelled here and need not match the property names;
			// for example, query_mod carries QueryMode.
			packer.AddField(	    "query_mod",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			packer.AddField(	  "request_num",	Comm.T2PackerFieldType.TYPE_INT,	16000000,	4   );
			packer.AddField(	   "Hedge_flag",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			packer.AddField(	 "position_str",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			// Seventeen values, one per declared column, in declaration order. Adding a column
			// without a value at the same position would shift every later value into the wrong
			// column.
			packer.AddValue( OpBranchNo );
			packer.AddValue( OpEntrustWay );
			packer.AddValue( OpStation );
			packer.AddValue( OperatorNo );
			// Reads the Pwd getter, so the password encoding runs here at pack time.
			packer.AddValue( Pwd );
			packer.AddValue( UserToken );
			packer.AddValue( BranchNo );
			packer.AddValue( TraderAccount );
			packer.AddValue( TraderId );
			packer.AddValue( ExchangeType );
			packer.AddValue( FutuCode );
			packer.AddValue( EntrustBs );
			packer.AddValue( SortDirection );
			packer.AddValue( QueryMode );
			packer.AddValue( RequestNum );
			packer.AddValue( HedgeFlag );
			packer.AddValue( PositionStr );
        }
    }
}
