/*
 * Builds the request for function 8106004. It has the same operator, login and account fields as
 * the 8106003 request, but no sort direction, query mode or hedge flag. Callers set the
 * properties; then InitParams declares fourteen columns on the packer and adds fourteen values in
 * matching order, forming one record. The password goes out as the encoded bytes from Pwd, while
 * RequestID is held but not packed.
 */
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// Setters store values unchanged; nothing here checks that strings are non-empty or that
    /// RequestNum is positive.
    /// </summary>
    public class Req8106004 : IApiReq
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
		/// 请求条数
		/// </summary>
		/// <value>输入</value>
        public int RequestNum { get; set; }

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
            // Encoded fresh on each access from the current Password: it is first converted to
            // bytes by Tool.PwdString2Byte, then passed through Crypto.EncodeExCSharp.
            get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); }
        }

        /// <summary>
        /// 接口号
        /// </summary>
        /// <value></value>
        public int FunctionID
        {
            // Fixed function number for this request type, independent of any property value.
            get { return 8106004; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包</param>
        /// <param name="t2"></param>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
			// All fourteen columns are declared before the first value, and the values below are
			// matched to them purely by position.
			packer.AddField(	   "opbranch_no",	 Comm.T2PackerFieldType.TYPE_INT,	16000000,	4   );
			packer.AddField(	    "opentrustway",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			packer.AddField(	         "opstation",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "operator_no",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			// Raw column, matching the byte array that Pwd supplies.
			packer.AddField(	      "password",	Comm.T2PackerFieldType.TYPE_RAW,	16000000,	4   );
			packer.AddField(	    "user_token",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "branch_no",	Comm.T2PackerFieldType.TYPE_INT,	16000000,	4   );
			packer.AddField(	"trader_account",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "trader_id",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	 "exchange_type",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	     "futu_code",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			packer.AddField(	   "entrust_bs",	Comm.T2PackerFieldType.TYPE_CHAR,	16000000,	4   );
			// request_num follows entrust_bs directly because this request has no sort or
			// query-mode columns between them.
			packer.AddField(	  "request_num",	Comm.T2PackerFieldType.TYPE_INT,	16000000,	4   );
			packer.AddField(	 "position_str",	Comm.T2PackerFieldType.TYPE_STRING,16000000,	4   );
			// Value order mirrors the column order above one to one, so adding a field means
			// adding both a column and a value at the same position.
			packer.AddValue( OpBranchNo );
			packer.AddValue( OpEntrustWay );
			packer.AddValue( OpStation );
			packer.AddValue( OperatorNo );
			// Triggers the Pwd getter, so the password is encoded at the moment of packing.
			packer.AddValue( Pwd );
			packer.AddValue( UserToken );
			packer.AddValue( BranchNo );
			packer.AddValue( TraderAccount );
			packer.AddValue( TraderId );
			packer.AddValue( ExchangeType );
			packer.AddValue( FutuCode );
			packer.AddValue( EntrustBs );
			packer.AddValue( RequestNum );
			packer.AddValue( PositionStr );
        }
    }
}
