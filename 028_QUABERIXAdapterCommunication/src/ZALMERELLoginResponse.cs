using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace QUABERIX.Adapter.Communication
{
    /// <summary>
    /// Define zalmerel login response
    /// </summary>
    public class ZALMERELLoginResponse
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ZALMERELLoginResponse()
        {
            Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
        }

        /// <summary>
        /// AuthUserLogin fills this from the first element of an array in the login reply, not from
        /// the top level of the JSON.
        /// </summary>
        [JsonProperty("auth_id")]
        public string AuthId { get; set; }

        /// <summary>
        /// The user token created after operator login, which need to be valided from authentication server
        /// </summary>
        [JsonProperty("user_token")]
        public string UserToken { get; set; }
    }

}
