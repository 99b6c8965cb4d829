/*
 * Represents a reply carrying many StrategyList entries under data, plus error_no and error_info,
 * all filled by Json.NET through the public setters.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    public class StrategyListResponse
    {
        #region [Field And Properties]

        /// <summary>
        /// Data is an array, so the data value must be a JSON array for deserialization to succeed;
        /// a missing or null data key leaves Data null rather than empty, and callers should check
        /// it before iterating.
        /// </summary>
        [JsonProperty("data")]
        public StrategyList[] Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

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

        #endregion

        #region [Constructor]

        /// <summary>
        /// Lets Json.NET create the instance before populating it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StrategyListResponse()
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
