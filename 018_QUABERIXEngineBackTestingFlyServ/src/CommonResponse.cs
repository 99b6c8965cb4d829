/*
 * Carries the generic reply shape with error, error_no and error_info keys, which Json.NET maps
 * onto Error, ErrorNo and ErrorInfo.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Error is an int, not a bool, so callers compare it numerically; when the JSON omits a key
    /// the int members read 0 and ErrorInfo reads null, which looks the same as an explicit zero or
    /// null in the reply.
    /// </summary>
    public class CommonResponse
    {
        #region [Field And Properties]

        /// <summary>
        /// 是否发生错误
        /// </summary>
        [JsonProperty("error")]
        public int Error { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 错误码
        /// </summary>
        [JsonProperty("error_no")]
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        [JsonProperty("error_info")]
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #endregion

        #region [Constructor]

        /// <summary>
        /// Public and empty so the deserializer can create an instance before filling its
        /// properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommonResponse()
        {
        }
        #endregion

        #region [Static Method]
        #endregion

        #region [Public Method]
        #endregion

        #region [Internal Method]
        #endregion

        #region [Private Method]
        #endregion

        #region [Event Handler]
        #endregion

        #region [Event]
        #endregion

        #region [Class Object](Shoud release by caller)
        #endregion

        #region [Struct Object](Shoud release by caller)
        #endregion

        #region [Interface Object](Shoud release by caller)
        #endregion

    }
}
