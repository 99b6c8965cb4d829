/*
 * Describes the data object of a build reply, which Json.NET fills through the public setters
 * using the JsonProperty key names; BuildResponse holds one in its Data member.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    using System;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;

    public class BuildData
    {
        #region [Field And Properties]

        /// <summary>
        /// 回测Id
        /// </summary>
        [JsonProperty("backtest_id")]
        public string BacktestId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [JsonProperty("user_code_path")]
        public string UserCodePath { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// The key is camelCase tradeDays while the other two are snake_case, so renaming either
        /// side breaks the mapping; an absent key leaves the array null.
        /// </summary>
        [JsonProperty("tradeDays")]
        public int[] TradeDays{ [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion

        #region [Constructor]

        /// <summary>
        /// Json.NET needs this empty public constructor to create the object before setting
        /// properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuildData()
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
