/*
 * Builds the request for function 338218: the caller sets the public properties, and InitParams
 * declares thirteen fields on an IT2Packer and then appends one value for each, in the same order.
 * Besides branch, station and account data, it sends the client number, the password type and
 * futures details: exchange type, futures account, trading code and quote reference. The password
 * is packed only as the encoded bytes from Pwd, so Password must be set before packing.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req338218 : IApiReq
    {
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay
        {
            get;
            set;
        }

        /// <summary>
        /// 站点地址(MAC+IP)
        /// </summary>
        public string OpStation
        {
            get;
            set;
        }

        /// <summary>
        /// 客户操作分支
        /// </summary>
        public int BranchNo
        {
            get;
            set;
        }

        /// <summary>
        /// 客户号（专用）
        /// </summary>
        public string ClientId
        {
            get;
            set;
        }

        /// <summary>
        /// 基金账户
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// 密码类别:
        /// 1:表示交易密码
        /// 3:(保留)
        /// 4:(保留)
        /// </summary>
        public char PasswordType
        {
            get;
            set;
        }

        /// <summary>
        /// 用户验证token
        /// </summary>
        public string UserToken
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType
        {
            get;
            set;
        }

        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 交易代码
        /// </summary>
        public string FutuCode
        {
            get;
            set;
        }

        /// <summary>
        /// 外部报价索引
        /// </summary>
        public string ForquoteReference
        {
            get;
            set;
        }

        /// <summary>
        /// Recomputed on every read: Tool.PwdString2Byte turns Password into bytes, and
        /// Crypto.EncodeExCSharp encodes them. Nothing is stored, so the bytes always reflect the
        /// current Password.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public Req338218()
        {

        }

        /// <summary>
        /// 功能号(和具体请求有关)
        /// </summary>
		public int FunctionID
        {
            get
            {
                // Constant that ties this class to function number 338218, matching the class
                // name.
                return 338218;
            }
        }

        /// <summary>
        /// Declares the thirteen fields first and only then adds the values, one per field, in the
        /// same order.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
			// The field types line up by position with the values below: TYPE_INT for OpBranchNo
			// and BranchNo, TYPE_CHAR for OpEntrustWay and PasswordType, TYPE_RAW for Pwd, and
			// TYPE_STRING for the rest.
			packer.AddField("5D24",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("418",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("110",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("906",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("24AE",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("928",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("5D8",T2PackerFieldType.TYPE_RAW,16000000,4);
			// Declared TYPE_CHAR because it carries the char PasswordType, whose doc comment lists
			// the values 1, 3 and 4.
			packer.AddField("5D6",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("164",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("B54",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("282A",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("CF2",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("3448",T2PackerFieldType.TYPE_STRING,16000000,4);
			
			// The first value fills the first field, 5D24, and each later value fills the next
			// field in turn. A value added without its field would push every following value onto
			// the wrong field.
			packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.Pwd);
            // PasswordType follows the encoded password, in the same order as fields 5D8 and 5D6
            // above.
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.ForquoteReference);
            
        }
    }
}
