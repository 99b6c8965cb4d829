/*
 * Packs a request for function 331124 that carries a client's fund password so it can be checked.
 * Callers set the properties, then InitParams declares nine fields on the given packer and adds
 * one value for each in matching order. The password goes out only as the byte array from Pwd,
 * which runs Password through Tool.PwdString2Byte and Crypto.EncodeExCSharp.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 校验资金密码331124
    /// </summary>
    public class Req331124 : T2Conn.IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { set; get; }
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
        public string ClientId { set; get; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { set; get; }

        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { set; get; }

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { set; get; }

        /// <summary>
        /// 口令
        /// </summary>
        public string Password { set; get; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        #endregion

        #region IApiReq 实现



        /// <summary>
        /// Fixed function number reported through IApiReq; the nine fields packed below are the
        /// layout sent with it.
        /// </summary>
        public int FunctionID { get { return 331124; } }

        public Req331124() { }

        /// <summary>
        /// Writes the field list first, then the values in the same sequence.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw type because the value added for it is the encoded bytes from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // Here user_token precedes password_type, the reverse of the 331101 request; the
            // AddValue sequence below follows this order.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Values are matched to fields by position only, so this list must stay aligned with
            // the AddField calls.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is recomputed from Password on each read, so the bytes reflect Password as it
            // stands when InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(PasswordType);
        }
        #endregion
    }
}
