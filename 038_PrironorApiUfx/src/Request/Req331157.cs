using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Request for function 331157 carrying operator, branch, client, fund-account and password
    /// details plus currency and bank code. RequestID is a property here but is not written into
    /// the packet.
    /// </summary>
    public class Req331157 : IApiReq
    {
        #region 发送字段
        /// <summary>
        /// 字段类型：int 
        /// 字段名：request_id 
        /// 缩写：-
        /// 描述：request_id
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 字段类型：int 
        /// 字段名：op_branch_no 
        /// 缩写：-
        /// 描述：Op Branch No
        /// 小数位：0 
        /// 默认值：0
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 字段类型：char 
        /// 字段名：op_entrust_way 
        /// 缩写：-
        /// 描述：操作方式
        /// 小数位：0 
        /// 默认值：0
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：op_station 
        /// 缩写：-
        /// 描述：站点地址
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 字段类型：int 
        /// 字段名：branch_no 
        /// 缩写：zh
        /// 描述：营业部
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：client_id 
        /// 缩写：-
        /// 描述：客户代码
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：fund_account 
        /// 缩写：-
        /// 描述：资金账号
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 字段类型：raw 
        /// 字段名：pwd 
        /// 缩写：-
        /// 描述：资金密码
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Re-derived from Password on every read, so set Password before InitParams runs.
                // Each read yields a freshly encoded array, and nothing is cached.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// 字段类型：char 
        /// 字段名：pwd_flag 
        /// 缩写：-
        /// 描述：密码方式
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：user_token 
        /// 缩写：-
        /// 描述：用户令牌
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：money_type 
        /// 缩写：-
        /// 描述：币种
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 字段类型：string 
        /// 字段名：bank_no 
        /// 缩写：-
        /// 描述：银行代码
        /// 小数位：0 
        /// 默认值：-
        /// </summary>
        public string BankNo { get; set; }


        /// <summary>
        /// Plain-text source for Pwd. It is never written to the packet directly, only through the
        /// encoded Pwd getter.
        /// </summary>
        public string Password { get; set; }
        #endregion

        #region 构造方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public Req331157()
        {
            // Runs on every construction, before any field can be set by the caller.
            Ctrl.VCtrlCmd();
        }
        #endregion

        #region 接口方法
        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID
        {
            get
            {
                // The function number the gateway routes on. Changing it sends these same fields
                // to a different service.
                return 331157;
            }
        }
        
        /// <summary>
        /// 初始化请求字段
        /// </summary>
        /// <param name="packer">请求包体对象</param>
        /// <param name="t2">客户端核心对象</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //后续处理请求字段
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Field declarations must all precede the values, and their order fixes the column
            // order. Each AddValue below fills the next declared field in turn.
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw so the encoded byte array goes out unchanged rather than as text.
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("pwd_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the exact order of the AddField calls above. Inserting or moving one
            // line without its matching declaration shifts every later value into the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here triggers the encoding of Password at pack time.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(MoneyType);
            packer.AddValue(BankNo);

        }
        #endregion
    }


}
