/*
 * Carries four values: a request number, an error number, error text and a serial number. Each
 * goes through a get/set property that stores and returns its private field unchanged, with no
 * validation.
 */
namespace Prironor.DataInfo.Futu.Rsponse
{
    /// <summary>
    /// 期货返回实体类
    /// </summary>
    public class RspFutuamtQry
    {

        private int _RequestId;
        private int _ErrorNo;
        private string _ErrorInfo;
        /// <summary>
        /// SerialNo is an int that starts at zero, so a record whose serial was never assigned
        /// reports 0 rather than a missing value.
        /// </summary>
        private int _SerialNo;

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


        /// <summary>
        /// 本次开仓流水
        /// </summary>
        public int SerialNo
        {
            get { return _SerialNo; }
            set { _SerialNo = value; }
        }
    }

}
