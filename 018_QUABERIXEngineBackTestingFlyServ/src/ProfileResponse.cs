/*
 * Maps a JSON reply holding an error number, error text and a "strategy" field, which is kept as a
 * plain string.
 */
namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    public class ProfileResponse
    {
        [Newtonsoft.Json.JsonProperty("error_no")]
        public int ErrorNo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("error_info")]
        public string ErrorInfo
        {
            get; set;
        }

        [Newtonsoft.Json.JsonProperty("strategy")]
        public string Data
        {
            get; set;
        }
    }
}
