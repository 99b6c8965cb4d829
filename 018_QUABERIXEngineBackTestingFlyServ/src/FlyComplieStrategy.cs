/*
 * Binds the snake_case JSON keys strategy_id, compile_status and compile_info to the inherited
 * ComplieStrategy properties; each override only passes through to the base getter and setter.
 */
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.Fly.Server
{
    public class FlyComplieStrategy : ComplieStrategy
    {
        [JsonProperty("strategy_id")]
        public override string StrategyId { get => base.StrategyId; set => base.StrategyId = value; }
        [JsonProperty("compile_status")]
        public override int ComplieStatus { get => base.ComplieStatus; set => base.ComplieStatus = value; }
        [JsonProperty("compile_info")]
        public override string ComplieInfo { get => base.ComplieInfo; set => base.ComplieInfo = value; }
    }
}
