/*
 * Builds the request for function 8020027 and writes it into a T2 packer. The caller sets the
 * properties and then calls InitParams, which declares nine named fields before appending one
 * value per field in the same order. Compared with the 8020026 request, it adds branch_no and
 * trader_account, drops exchange_type and futucode_type, and packs pwd_type before pwd.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    ///  普通（目标）期权行权
    ///</summary> 
    public class Req8020027 : IApiReq
    {
        /// <summary>
        /// Kept on the request object, but InitParams does not write it into the packer.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///  操作分支机构
        ///</summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        ///  操作委托方式
        ///</summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        ///  操作站点
        ///</summary>
        public string OpStation { get; set; }

        /// <summary>
        ///  帐户分支机构
        ///</summary>
        public int BranchNo { get; set; }

        /// <summary>
        ///  操作员代码
        ///</summary>
        public string OperatorNo { get; set; }

        /// <summary>
        ///  密码类型
        ///</summary>
        public char PasswordType { get; set; }

        /// <summary>
        ///  交易密码
        ///</summary>
        public string Password { get; set; }

        /// <summary>
        /// Recomputed on every read by passing Password through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp, so the packer only ever receives the encoded bytes.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }

        /// <summary>
        ///  用户 token
        ///</summary>
        public string UserToken { get; set; }

        /// <summary>
        ///  资金账户
        ///</summary>
        public string TraderAccount { get; set; }

        /// <summary>
        /// Fixed at 8020027, the same number as the class name.
        /// </summary>
        public int FunctionID { get { return 8020027; } } 

        /// <summary>
        /// Declares the whole field layout first, then fills one row of values.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pwd_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("pwd", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values pair with the fields above by position, so adding or moving a field means
            // editing both lists; PasswordType comes before Pwd here to match that order.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderAccount);
        }
    }
}
