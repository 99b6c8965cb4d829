using Newtonsoft.Json;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     Token.
    /// </summary>
    internal class Token
    {
        /// <summary>
        ///     更新时间.
        /// </summary>
        [JsonProperty("update_time")]
        public string Update_time { get; set; }

        /// <summary>
        ///     过期时间.
        /// </summary>
        [JsonProperty("exp_time")]
        public string Exp_time { get; set; }

        /// <summary>
        ///     AppKey.
        /// </summary>
        [JsonProperty("app_key")]
        public string App_key { get; set; }

        /// <summary>
        ///     AccessToken.
        /// </summary>
        [JsonProperty("access_token")]
        public string Access_token { get; set; }
    }
}
