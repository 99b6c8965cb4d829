/*
 * Builds a request for function 333017 from properties the caller sets. InitParams first declares
 * eleven typed columns on the packer and then appends eleven values, which line up with those
 * columns by position. The password is never packed as text: the Pwd getter converts Password to
 * bytes and encrypts it on every read, and that byte array is what gets sent.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 常用交易
    /// </summary>
    public class Req333017 : IApiReq
    {
        
        /// <summary>
        /// 密码，（密码加密算法加密传入）
        /// </summary>
        public byte[] Pwd
        { get { return Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(this.Password)); }}

        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID
        { get; set; }
		
        /// <summary>
        /// 操作分支机构代码
        /// </summary>
        public int OpBranchNo
        { get; set; }
		
        /// <summary>
        /// 操作方式(1-委托下单，4-银证转账)
        /// </summary>
        public char OpEntrustWay
        { get; set; }
		
        /// <summary>
        /// 操作站点（唯一标识客户端）
        /// </summary>
        public string OpStation
        { get; set; }
		
        /// <summary>
        /// 产品账户
        /// </summary>
        public string PtinvestAccount
        { get; set; }
		
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int BranchNo
        { get; set; }
		
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit
        { get; set; }
		
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo
        { get; set; }
		
        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        { get; set; }
		
        /// <summary>
        /// 密码类型(0-资产密码，1---交易密码，4-大客户密码，9---通讯密码)
        /// </summary>
        public char PasswordType
        { get; set; }
		
        /// <summary>
        /// 用户Token（终端通过串号验证成功后返回的唯一标识客户号的token信息）
        /// </summary>
        public string UserToken
        { get; set; }
		
        /// <summary>
        /// 批次标志
        /// </summary>
        public char BatchFlag
        { get; set; }
		
        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType
        { get; set; }
		
        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo
        { get; set; }
		
        /// <summary>
        /// 委托引用
        /// </summary>
        public string EntrustReference
        { get; set; }
		
        /// <summary>
        /// 审核员代码
        /// </summary>
        public string PropAuditOperatorNo
        { get; set; }
		
        /// <summary>
        /// 审核员站点
        /// </summary>
        public string PropAuditOpStation
        { get; set; }
		
        /// <summary>
        /// Fixed identifier for this request; every read returns the same constant.
        /// </summary>
        public int FunctionID
        {
            get { return 333017; }
        }
		
		/// <summary>
		/// Fills the supplied packer with the column layout and then a single row of values taken
		/// from the current property values. Properties should therefore be set before this call.
		/// </summary>
		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
            // Each AddField declares one column with its wire type. The declaration order here
            // must match the AddValue order below, since values are matched to columns by
            // position.
            packer.AddField("88888=24",T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("88888=48",T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("88888=46",T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("88888=2",T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("88888=16",T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The sixth column is declared raw because the sixth value, Pwd, is an encrypted byte
            // array rather than a string.
            packer.AddField("88888=51",T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("88888=47",T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("88888=54",T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("88888=65",T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("88888=19",T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("88888=24",T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Values are appended in the same order the columns were declared. For example, the
			// second value, OpEntrustWay, is a char and fills the second column, which is
			// TYPE_CHAR. Reordering either list would put values under columns of the wrong type.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.TradeUnit);
			// Reading Pwd runs the encryption here, so the request carries only the encoded bytes
			// of Password.
			packer.AddValue(this.Pwd);
			packer.AddValue(this.PasswordType);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.BatchFlag);
			packer.AddValue(this.ExchangeType);
			// The eleventh value, an int, fills the final TYPE_INT column.
			packer.AddValue(this.EntrustNo);
		}
	}
}
