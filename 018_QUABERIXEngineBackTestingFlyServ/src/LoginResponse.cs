/*
 * Models a login reply whose errorInfo, returnCode and errorNo keys Json.NET copies into the
 * matching properties.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// These keys are camelCase, unlike the snake_case error_no and error_info in CommonResponse,
    /// so neither class can read the other's JSON; ReturnCode and ErrorNo stay 0 and ErrorInfo
    /// stays null when a key is missing.
    /// </summary>
    public class LoginResponse
    {
        #region [Field And Properties]

        /// <summary>
        /// 错误描述
        /// </summary>
        [JsonProperty("errorInfo")]
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 返回码
        /// </summary>
        [JsonProperty("returnCode")]
        public int ReturnCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 错误码
        /// </summary>
        [JsonProperty("errorNo")]
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #endregion

        #region [Constructor]

        /// <summary>
        /// Parameterless so the deserializer can instantiate it and then set each property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoginResponse()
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
