/*
 * Holds the reply to request 338415: an error number and error text, plus an ArType character and
 * an ArServers string. Parser fills all four from a T2 unpacker under the IApiRsp contract.
 * RequestID is not read from the unpacker, so it stays as the caller set it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338415 : IApiRsp
    {

        private int _RequestID;
        /// <summary>
        /// 请求序列号
        /// </summary>
        public int RequestID
        {
            get { return _RequestID; }
            set { _RequestID = value; }
        }

        private int _ErrorNo;
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        private string _ErrorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }

        private char _ArType;
        /// <summary>
        /// 仲裁类型
        /// </summary>
        public char ArType
        {
            get { return _ArType; }
            set { _ArType = value; }
        }

        private string _ArServers;
        /// <summary>
        /// 仲裁服务器
        /// </summary>
        public string ArServers
        {
            get { return _ArServers; }
            set { _ArServers = value; }
        }


        /// <summary>
        /// Each read names its wire field and passes a default value: 0 for the int and an empty
        /// string for the strings.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            // A single character is read, with a space ' ' passed as its default rather than '\0'.
            this.ArType = unPacker.GetChar("ar_type", ' ');
            this.ArServers = unPacker.GetStr("ar_servers", "");
        }
    }
}
