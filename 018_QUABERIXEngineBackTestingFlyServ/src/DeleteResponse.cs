/*
 * Holds a delete reply with three keys: istrading and removed as string arrays of strategy IDs,
 * and status as an integer.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The JSON key status maps to the property State, and istrading maps to IsTrading, so a search
    /// for the key name will not find the member; either array is null, not empty, when its key is
    /// absent.
    /// </summary>
    public class DeleteResponse
    {
        #region [Field And Properties]

        /// <summary>
        /// 正在交易的策略 ID
        /// </summary>
        [JsonProperty("istrading")]
        public string[] IsTrading{ [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 状态
        /// </summary>
        [JsonProperty("status")]
        public int State { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// 删除成功的策略
        /// </summary>
        [JsonProperty("removed")]
        public string[] Removed { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        #region [Constructor]

        /// <summary>
        /// Needed by Json.NET to construct the object before assigning properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeleteResponse()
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
