/*
 * Carries an exit code and exception text, both strings, read from JSON.
 */
using Newtonsoft.Json;
using System;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class SystemExitModel
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("exception")]

        public string Exception { get; set; }
    }
}
