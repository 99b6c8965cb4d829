/*
 * Pairs a service name with a string payload, mapped to JSON "service" and "data".
 */
using Newtonsoft.Json;

namespace App.Messaging
{
    class ServiceMessage
    {
        [JsonProperty("service")]
        public string ServiceName { get; set; }

        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
