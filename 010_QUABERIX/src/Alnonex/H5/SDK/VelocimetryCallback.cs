/*
 * Adapts the native speed-test callback to .NET events. Each override fires its matching event if
 * one is subscribed and hands the handler's return value back to the native caller, where 0
 * continues the test and nonzero stops it. Each call wraps the native CH5Endpoint in a new
 * Endpoint and casts the native error code to VelocimetryErrorNo. With no subscriber, every
 * callback returns 0, so testing goes on.
 */
using h5sdkCSharp;

namespace Alnonex.H5.SDK
{
    /// <summary>
    /// 测速回调
    /// </summary>
    internal class VelocimetryCallback : CH5VelocimetryCallbackInterface
    {
        private Velocimetry _ownerVelocimetry;

        internal VelocimetryCallback(Velocimetry owner)
        {
            _ownerVelocimetry = owner;
        }

        /// <summary>
        /// 测速成功事件
        /// </summary>
        public event OnVelocimetrySucceedEventHandler OnVelocimetrySucceedEvent;

        /// <summary>
        /// 测速失败事件
        /// </summary>
        public event OnVelocimetryFailEventHandler OnVelocimetryFailEvent;

        /// <summary>
        /// 测速完成事件
        /// </summary>
        public event OnVelocimetryCompleteEventHandler OnVelocimetryCompleteEvent;

        /// <summary>
        /// 测速成功回调
        /// </summary>
        /// <param name="endpoint">服务器IP端口</param>
        /// <param name="delay">延迟</param>
        /// <param name="load">负载</param>
        /// <returns>0: 继续测试  非0:停止测试</returns>
        public override int OnVelocimetrySucceed(CH5Endpoint endpoint, int delay, int load)
        {
            if (OnVelocimetrySucceedEvent != null)
            {
                Endpoint ep = new Endpoint(endpoint);

                // With several subscribers, C# returns only the last handler's value, so that is
                // the one the native side sees. The Endpoint wrapper is built only when a handler
                // exists.
                return OnVelocimetrySucceedEvent(ep, delay, load);
            }

            return 0;
        }

        /// <summary>
        /// 测速失败回调
        /// </summary>
        /// <param name="endpoint">服务器IP端口</param>
        /// <param name="errorNo">错误码</param>
        /// <returns>0: 继续测试  非0:停止测试</returns>
        public override int OnVelocimetryFail(CH5Endpoint endpoint, CH5VelocimetryErrorNo errorNo)
        {
            if (OnVelocimetryFailEvent != null)
            {
                Endpoint ep = new Endpoint(endpoint);      
                // The cast keeps the numeric code, so the result maps correctly only as far as
                // VelocimetryErrorNo uses the same values as the native enum.
                return OnVelocimetryFailEvent(ep, (VelocimetryErrorNo)errorNo);
            }

            return 0;
        }

        /// <summary>
        /// 测速结束回调
        /// </summary>
        public override int OnVelocimetryComplete()
        {
            if (OnVelocimetryCompleteEvent != null)
            {
                // Completion gets no arguments; the handler's return value is passed back just as
                // in the other two callbacks.
                return OnVelocimetryCompleteEvent();
            }

            return 0;
        }
    }
}
