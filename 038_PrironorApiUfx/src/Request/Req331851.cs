/*
 * Builds the request for T2 function 331851 from account, operator and password values that the
 * caller sets beforehand. InitParams then writes these values into a packer as nine declared
 * fields followed by their nine values. The password is converted and encoded only when Pwd is
 * read during packing.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能码：331851 请求包名：Req331851 说明：不支持文档中描述的“银行资金查询”。
    /// </summary>
    public class Req331851 : IApiReq
    {
        /// <summary>
        /// 请求中需要设定同Response中ResponseID相同的值，否则推送时无法定位响应
        /// </summary>
        public int RequestID { get; set; }

		public string UserToken { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public int BranchNo { get; set; }

		public string ClientId { get; set; }

		public string FundAccount { get; set; }

		public string Password { get; set; }

		public char PasswordType { get; set; }

        /// <summary>
        /// 加密后的资金密码
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on every read from the current Password: the string goes through
            // Tool.PwdString2Byte and the result through Crypto.EncodeExCSharp, so Password must
            // be set before InitParams runs.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

        public Req331851()
        {
        }

        /// <summary>
        /// T2功能号
        /// </summary>
        public int FunctionID
        {
            // Fixed function number; neither it nor RequestID is written into the packet by
            // InitParams.
            get { return 331851; }
        }

        /// <summary>
        /// 初始化请求包结构参数
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fields are declared first and the values follow in the same sequence, so each value
            // lines up with its field by position; UserToken fills this first field, 26148.
            packer.AddField("26148", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operationorg", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ChainnelType", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("60130", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branchno", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("59002", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fundaccount", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw bytes because the packed value is the encoded Pwd, not the Password
            // string.
            packer.AddField("Password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("PasswordType", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here is the point where the password is actually encoded.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
        }
    }
}
