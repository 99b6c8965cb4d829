using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 请求 修改资金帐号类密码(331480)
    /// </summary>
    public class Req331480 : IApiReq
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        /// <remarks>
        /// 请求ID会在回调接口中原样返回，用于匹配请求/返回
        /// </remarks>
        public int RequestID { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        /// <remarks>
        /// 资金账号(必填)
        /// </remarks>
        public string FundAccount { get; set; }
        /// <summary>
        /// 原密码明文
        /// </summary>
        /// <remarks>
        /// 原密码(必填)
        /// </remarks>
        public string Password { get; set; }
        /// <summary>
        /// 密码类型
        /// </summary>
        /// <remarks>
        /// 密码类型(必填)
        /// </remarks>
        public char PasswordType { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>
        /// <remarks>
        /// 站点地址(必填)
        /// </remarks>
        public string OpStation { get; set; }

        /// <summary>
        /// 原密码
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// 功能号
        /// </summary>
        /// <remarks>
        /// 固定设值为: 331480
        /// </remarks>
        public int FunctionID { get { return 331480; } }

        /// <summary>
        /// 数据封包
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Field order must match the AddValue order below. The password field is RAW because
            // it carries bytes, not text.
            packer.AddField("I928", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("I23838", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("I23808", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("I11078", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(FundAccount);
            // Pwd is recomputed from Password on each read: the plaintext is converted to bytes
            // and then passed through Crypto.EncodeExCSharp. Only this encoded form is packed,
            // never the plaintext.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(OpStation);
        }
    }
}
