/*
 * Holds the reply to request 338419: an error number, error text and a FetchBalance amount. Parser
 * sets these from a T2 unpacker via IApiRsp and does not touch RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp338419 : IApiRsp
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

        /// <summary>
        /// The amount is stored as a double, so it carries binary floating-point rounding; 0.1, for
        /// example, is not held exactly.
        /// </summary>
        private double _FetchBalance;
        /// <summary>
        /// 取现可用余额
        /// </summary>
        public double FetchBalance
        {
            get { return _FetchBalance; }
            set { _FetchBalance = value; }
        }


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            // The int literal 0 is converted to the double 0.0 that GetDouble receives as its
            // default.
            this.FetchBalance = unPacker.GetDouble("fetch_balance", 0);
        }
    }
}
