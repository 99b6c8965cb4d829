/*
 * Holds the reply to request 338418: an error number, error text and an integer SerialNo. Parser
 * fills these from a T2 unpacker through IApiRsp and leaves RequestID for the caller to set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338418 : IApiRsp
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

        /// <summary>
        /// SerialNo is declared between ErrorNo and ErrorInfo but read last in Parser. Each value
        /// is fetched by its field name, so the order in which members are declared does not change
        /// what is parsed.
        /// </summary>
        private int _SerialNo;
        /// <summary>
        /// 成交序号
        /// </summary>
        public int SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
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


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.SerialNo = unPacker.GetInt("serial_no", 0);
        }
    }
}
