/*
 * Exception for quote adapter errors that carries a numeric error code alongside the message.
 */
using System;

// ReSharper disable once CheckNamespace
namespace QUABERIX.Adapter.Quote
{
    /// <summary>
    /// 行情异常类
    /// </summary>
    public class QuoteAdapterException : Exception
    {
        /// <summary>
        /// ErrorInfo starts equal to Message, but its public setter can change it later without
        /// changing Message.
        /// </summary>
        public QuoteAdapterException(int errorNo, string errorInfo) : base(errorInfo)
        {
            ErrorNo = errorNo;
            ErrorInfo = errorInfo;
        }

        public QuoteAdapterException(int errorNo, string errorInfo, Exception innerException) : base(errorInfo, innerException)
        {
            ErrorNo = errorNo;
            ErrorInfo = errorInfo;
        }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 返回简单的错误描述信息
        /// </summary>
        public string ToShortString()
        {
            // Example: ErrorNo 5 with ErrorInfo "timeout" gives "ErrorNo:5, ErrorInfo:timeout".
            return String.Format("ErrorNo:{0}, ErrorInfo:{1}", ErrorNo, ErrorInfo);
        }
    }
}
