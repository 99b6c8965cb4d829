using Newtonsoft.Json;

namespace QUABERIX.Component.Community
{
    /// <summary>
    ///     Token实体.
    /// </summary>
    internal class TokenJson
    {
        /// <summary>
        ///     错误码.
        /// </summary>
        [JsonProperty("err_no")]
        public string Err_no { get; set; }

        /// <summary>
        ///     Token.
        /// </summary>
        [JsonProperty("data")]
        public Token Data { get; set; }
    }
}
