using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 请求 会话登录(331481)
    /// </summary>
    public class Req331481 : IApiReq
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
        /// 资金账户(公网登录此字段使用资金账号)
        /// </remarks>
        public string FundAccount { get; set; }
        /// <summary>
        /// 应用ID
        /// </summary>
        /// <remarks>
        /// 应用ID(证书文件第一字节段)
        /// </remarks>
        public string AppId { get; set; }
        /// <summary>
        /// 会话ID
        /// </summary>
        /// <remarks>
        /// 会话ID(证书文件第二字节段)
        /// </remarks>
        public string SessionId { get; set; }
        /// <summary>
        /// 原会话ID
        /// </summary>
        /// <remarks>
        /// 原会话ID(证书文件第二字节段)
        /// </remarks>
        public string EncryptedSessionId { get; set; }


        /// <summary>
        /// 功能号
        /// </summary>
        /// <remarks>
        /// 固定设值为: 331481
        /// </remarks>
        public int FunctionID { get { return 331481; } }
        /// <summary>
        /// 站点地址
        /// </summary>
        /// <remarks>
        /// 站点地址(必填)
        /// </remarks>
        public string OpStation { get; set; }

        /// <summary>
        /// 数据封包
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Five fields are packed in declaration order, and each AddValue below fills the field
            // at the same position.
            packer.AddField("I928", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("I24590", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // I10522 carries SessionId, the second segment of the certificate file.
            packer.AddField("I10522", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // I24606 carries EncryptedSessionId, whose comment also names the certificate's second
            // segment. Keep it distinct from SessionId when populating.
            packer.AddField("I24606", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("I11078", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // FundAccount identifies the account for public-network login.
            packer.AddValue(FundAccount);
            packer.AddValue(AppId);
            packer.AddValue(SessionId);
            packer.AddValue(EncryptedSessionId);
            packer.AddValue(OpStation);
        }
    }
}
