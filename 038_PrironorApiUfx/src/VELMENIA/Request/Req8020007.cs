/*
 * Builds the request for function 8020007, an account balance query, by writing its fields into a
 * T2 packer. It carries the same operator, terminal, password, token and trade account fields as
 * the 8020006 request, but no date range, currency, query mode or language. InitParams declares
 * the nine fields, then adds their values in the same order, and Pwd supplies the password as an
 * encoded byte array.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Log.Extend;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 查询账户余额
    /// </summary>
    public class Req8020007 : IApiReq
    {
        #region req params

        /// <summary>
        ///  请求编号 
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///  操作分支机构 
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        ///  操作委托方式 
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        ///  操作站点 
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        ///  交易柜员所属分支机构 
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        ///  操作柜员代码 
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        ///  密码类型 
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        ///  柜员密码 
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///  座席令牌，用户身份验证，外部登录登录后由核心返回 
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        ///  交易账号（本系统账号也传交易账号） 
        /// </summary>
        public string TraderAccount { get; set; }

        #endregion req params

        /// <summary>
        ///  口令串映射，登录密码或交易密码或服务密码加密串 
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Password.PwdString2Byte()); } }

        /// <summary>
        ///  功能号 
        /// </summary>
        public int FunctionID { get { return 8020007; } }

        /// <summary>
        /// Field declarations and values are matched by position, so the nine AddField calls and
        /// the nine AddValue calls must stay in the same order and count.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("operation_branch_code", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("terminal_operation_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("terminal_address", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_code", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Raw type because the value supplied is the byte array from Pwd, built from Password
            // by PwdString2Byte and then Crypto.EncodeExCSharp.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trade_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Pwd is computed on each read from the current Password, so the value packed is
            // whatever Password holds at this call.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TraderAccount);
        }
    }
}
