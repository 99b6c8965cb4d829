/*
 * Holds the reply to request 338401: an error number, error text and last-login text. Parser fills
 * these from a T2 unpacker through the IApiRsp contract. Parser reads only those three fields, so
 * RequestID keeps whatever value the caller assigned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338401 : IApiRsp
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

        private string _LastLoginInfo;
        /// <summary>
        /// 上次登录信息
        /// </summary>
        public string LastLoginInfo
        {
            get { return _LastLoginInfo; }
            set { _LastLoginInfo = value; }
        }


        /// <summary>
        /// Reads each field by its wire name, passing 0 or an empty string as the default value to
        /// GetInt and GetStr.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            // The wire field is named login_info, while the property is LastLoginInfo.
            this.LastLoginInfo = unPacker.GetStr("login_info", "");
        }
    }
}
