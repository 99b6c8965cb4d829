/*
 * Packs a password-change request for function 331101, carrying a client's current password
 * together with a new one. Callers fill the plain properties, then InitParams declares ten fields
 * on the supplied packer and appends one value per field in the same sequence. Neither password
 * string is packed as text: Pwd and NewPwd pass each one through Tool.PwdString2Byte and then
 * Crypto.EncodeExCSharp, and the packer receives the resulting byte arrays.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 密码修改功能331101
    /// </summary>
    public class Req331101 : T2Conn.IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }
        # region 请求参数

        /// <summary>
        /// 操作营业部代码
        /// </summary>
        public int OpBranchNo { set; get; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { set; get; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { set; get; }

        /// <summary>
        /// 发生营业部代码
        /// </summary>
        public int BranchNo { set; get; }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientID { set; get; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { set; get; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { set; get; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { set; get; }

        /// <summary>
        /// 身份令牌
        /// </summary>
        public string UserToken { set; get; }

        /// <summary>
        /// 新密码
        /// </summary>
        public string NewPassword { set; get; }

        /// <summary>
        /// 新密码
        /// </summary>
        public byte[] NewPwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(NewPassword)); } }
        #endregion

        #region IApiReq 实现

        /// <summary>
        /// Fixed function number this request reports through IApiReq; the ten fields packed in
        /// InitParams form the layout sent with it.
        /// </summary>
        public int FunctionID { get { return 331101; } }

        /// <summary>
        /// Parameterless, so callers can set the properties with an object initializer before
        /// InitParams is called.
        /// </summary>
        public Req331101() { }

        /// <summary>
        /// Declares the whole field list first and adds the values afterwards; the packer is
        /// written to as passed in.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because the value added for it is the encoded byte array from Pwd,
            // not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Also raw, matching the byte array NewPwd produces.
            packer.AddField("new_password", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            // AddValue calls carry no field name, so values must follow the AddField order
            // exactly; swapping two lines would put a value under the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientID);
            packer.AddValue(FundAccount);
            // Pwd is computed at this moment from the current Password, so changing Password after
            // packing does not affect what was sent.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // NewPwd is encoded here from NewPassword in the same way as Pwd.
            packer.AddValue(NewPwd);
        }
        #endregion
    }
}
