/*
 * Holds one short reply record. Parser reads only "init_date" and "serial_no" from the IT2UnPacker
 * into InitDate and SerialNo. RequestID, ErrorNo and ErrorInfo, which come through T2Conn.IApiRsp,
 * are left for the caller to set. Before Parser runs, both ints read 0.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 应答包
    /// </summary>
    public class Rsp8020001 : T2Conn.IApiRsp
    {
        /// <summary>
        /// Parser never assigns this field, so its value comes only from the setter.
        /// </summary>
        private int _requestID;
        public int RequestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }
        private int _errorNo;
        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }
        private string _errorInfo;
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }
        private int _initDate;
        public int InitDate
        {
            get { return _initDate; }
            set { _initDate = value; }
        }
        private int _serialNo;
        public int SerialNo
        {
            get { return _serialNo; }
            set { _serialNo = value; }
        }
    /// <summary>
    /// 接受返回的信息
    /// </summary>
    /// <param name="unPacker"></param>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// Both fields are ints read with 0 passed as the second argument. Calling Parser again
			// overwrites them.
			InitDate = unPacker.GetInt("init_date", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
		}
    }
}
