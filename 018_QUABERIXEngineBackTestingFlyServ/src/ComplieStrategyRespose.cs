/*
 * Shapes the JSON reply to a strategy compile request: an error number and message plus an array
 * of per-strategy compile results.
 */
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    public class ComplieStrategyRespose
    {
        [JsonProperty("error_no")]
        public int ErrorNo { get; set; }
        [JsonProperty("error_info")]
        public string ErrorInfo { get; set; }
        [JsonProperty("data")]
        public FlyComplieStrategy[] Data { get; set; }
    }
}
