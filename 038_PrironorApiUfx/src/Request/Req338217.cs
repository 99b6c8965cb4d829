/*
 * Builds the request for function 338217: the caller fills the public properties, then InitParams
 * writes a fixed set of them into an IT2Packer. The packer first receives every field declaration
 * and then one value per field, in the same order, so the two lists must stay aligned. The
 * password is never packed as text; it goes out through Pwd, which encodes Password at the moment
 * it is read, so Password must be set before InitParams runs.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    public class Req338217 : IApiReq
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
        /// 送展恒生账号
        /// </summary>
        public string PtinvestAccount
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
        /// 基金账户
        /// </summary>
        public string FundAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 内部操作员
        /// </summary>
        public string OperatorNo
        {
            get;
            set;
        }

        /// <summary>
        /// 密码类别:
        /// 1:表示交易密码
        /// 2:表示资金密码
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
        /// 全局业务标志
        /// </summary>
        public string ExchangeType
        {
            get;
            set;
        }

        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo
        {
            get;
            set;
        }

        /// <summary>
        /// 转账编号
        /// 确认操作员填报，满足“银行转账识别低风险业务要求”传大于 0 的任意值，否则置 0
        /// </summary>
        public string ConfirmId
        {
            get;
            set;
        }

        /// <summary>
        /// 委托会话号
        /// </summary>
        public int SessionNo
        {
            get;
            set;
        }

        /// <summary>
        /// 委托时点
        /// </summary>
        public string EntrustOccasion
        {
            get;
            set;
        }

        /// <summary>
        /// 外部委托索引(资金流水号)
        /// </summary>
        public string EntrustReference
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
        /// Recomputed on every read, with no cached copy: Password is turned into bytes by
        /// Tool.PwdString2Byte and the result is encoded by Crypto.EncodeExCSharp. A change to
        /// Password therefore shows up in the next read.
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
        public Req338217()
        {

        }

        /// <summary>
        /// 功能号(和具体请求有关)
        /// </summary>
		public int FunctionID
        {
            get
            {
                // Constant that ties this class to function number 338217, the same number that
                // appears in the class name.
                return 338217;
            }
        }

        /// <summary>
        /// Declares twelve fields on the packer, each with the same two numeric arguments, and then
        /// appends exactly one value per field.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
			// Each declared type matches the value added at the same position below: TYPE_STRING
			// for string properties, TYPE_CHAR for the char OpEntrustWay, TYPE_INT for the int
			// properties and TYPE_RAW for the encoded password bytes.
			packer.AddField("161",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("418",T2PackerFieldType.TYPE_CHAR,16000000,4);
			packer.AddField("110",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("906",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("928",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("5D8",T2PackerFieldType.TYPE_RAW,16000000,4);
			packer.AddField("164",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("13A",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("B54",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("21E",T2PackerFieldType.TYPE_INT,16000000,4);
			packer.AddField("2A30",T2PackerFieldType.TYPE_STRING,16000000,4);
			packer.AddField("2F80",T2PackerFieldType.TYPE_STRING,16000000,4);
			
			// Values follow the field order above, one for each field. For example, the sixth
			// field, 5D8 of type TYPE_RAW, takes the sixth value, Pwd. Adding or moving a value
			// without moving its field would shift every later value onto the wrong field.
			packer.AddValue(this.ExchangeType);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.FundAccount);
            // Reading Pwd here runs the encoding once per InitParams call, using whatever Password
            // holds at that moment.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.EntrustNo);
            // ConfirmId is a string, so the zero or positive number its doc comment asks for is
            // packed as text under a TYPE_STRING field.
            packer.AddValue(this.ConfirmId);
            packer.AddValue(this.SessionNo);
            packer.AddValue(this.EntrustOccasion);
            packer.AddValue(this.EntrustReference);
            
        }
    }
}
