/*
 * Carries three values: a request number, an error number and error text. Each goes through a
 * get/set property over a private field with no checks or conversion. Strings stay null and
 * numbers stay zero until set.
 */
namespace Prironor.DataInfo.Futu.Rsponse
{
    /// <summary>
    /// 期货返回实体类
    /// </summary>
    public class RspFutuOrderAllAction
    {

        private int _RequestId;
        private int _ErrorNo;
        private string _ErrorInfo;

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID
        {
            get { return _RequestId; }
            set { _RequestId = value; }
        }

        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo
        {
            get { return _ErrorNo; }
            set { _ErrorNo = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
    }
}
