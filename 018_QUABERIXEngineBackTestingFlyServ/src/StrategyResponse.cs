/*
 * Represents a reply with error_no, error_info and a single Strategy object under data, populated
 * by Json.NET from those keys.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Unlike StrategyListResponse, whose data key holds an array, this type reads data as one
    /// object, so the two classes cannot parse the same reply; Data is null when the key is absent
    /// or null.
    /// </summary>
    public class StrategyResponse
    {
        #region [Field And Properties]

        /// <summary>
        /// 错误码
        /// </summary>
        [JsonProperty("error_no")]
        public int ErrorNo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("error_info")]
        public string ErrorInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 交易数据
        /// </summary>
        [JsonProperty("data")]
        public Strategy Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        #region [Constructor]

        /// <summary>
        /// Parameterless so the deserializer can construct the object and then set its properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StrategyResponse()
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
