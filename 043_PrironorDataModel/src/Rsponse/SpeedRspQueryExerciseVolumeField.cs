/*
 * Holds one reply to an exercise-volume query: the account, its largest order volume, the client
 * request ID it answers, and an error number and message.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Plain auto-properties with no checks, so unset strings stay null and numbers zero.
    /// </summary>
    public class SpeedRspQueryExerciseVolumeField : IRspErrorInfo, IRequest
    {
        ///账户ID
        public string AccountID { get; set; }
        ///最大报单手数
        public double MaxOrderVolumeUnit { get; set; }
        /// <summary>
        /// 客户端请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误编号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
    }
}
