/*
 * Wraps a build reply as a result code, an optional message and a nested BuildData payload, read
 * from the code, message and data keys.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Keys missing from the JSON keep their defaults here: Code stays 0 and Data and Message stay
    /// null, so callers must check Data before reading BacktestId or the other payload fields.
    /// </summary>
    public class BuildResponse
    {
        #region [Field And Properties]

        /// <summary>
        /// 错误码
        /// </summary>
        [JsonProperty("code")]
        public int Code { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 参数
        /// </summary>
        [JsonProperty("data")]
        public BuildData Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        [JsonProperty("message")]
        public string Message { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #endregion

        #region [Constructor]

        /// <summary>
        /// Kept parameterless so Json.NET can build the instance and then assign each mapped
        /// property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildResponse()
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
