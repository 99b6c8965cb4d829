/*
 * Event data that pairs a numeric error code with its text. Both are set by the constructor and
 * can still be changed through their setters; nothing here checks or maps the code.
 */
using System;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// SessionEventArgs
    /// </summary>
    public class SessionEventArgs : EventArgs
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="errorNo"></param>
        /// <param name="errorInfo"></param>
        public SessionEventArgs(int errorNo, string errorInfo)
        {
            ErrorNo = errorNo;
            ErrorInfo = errorInfo;
        }

        private int _errorNo;
        private string _errorInfo;

        public int ErrorNo
        {
            get { return _errorNo; }
            set { _errorNo = value; }
        }

        public string ErrorInfo
        {
            get { return _errorInfo; }
            set { _errorInfo = value; }
        }
    }
}
