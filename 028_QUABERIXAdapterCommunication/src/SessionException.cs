using System;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// error exception
    /// </summary>
    public class SessionException : Exception
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="errNo"></param>
        /// <param name="errInfo"></param>
        public SessionException(int errNo, string errInfo)
            : base(errInfo)
        {
            _errorNo = errNo;
            _errorInfo = errInfo;
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="errNo"></param>
        /// <param name="errInfo"></param>
        /// <param name="innerException"></param>
        public SessionException(int errNo, string errInfo, Exception innerException)
            : base(errInfo, innerException)
        {
            _errorNo = errNo;
            _errorInfo = errInfo;
        }

        private int _errorNo;
        private string _errorInfo;

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }

        /// <summary>
        /// ToShortString
        /// </summary>
        /// <returns></returns>
        public string ToShortString()
        {
            // Compact form with the code and text only, without stack trace or inner exception.
            return string.Format("ErrorNo = {0}, ErrorInfo = {1}", ErrorNo, ErrorInfo);
        }
    }
}
