using System.Collections.Generic;
using RedisDBAccess.RedisCRUD;
using Xunit;

namespace RedisDBAccess.Tests
{
    /// <summary>
    /// Needs the Redis server of the setting RedisConnectionString (App.config: 127.0.0.1:6379).
    /// </summary>
    public class RedisToolTests
    {
        [Fact]
        public void AKeyOnTheServerIsReadAsItsDictionary()
        {
            Assert.Equal("127.0.0.1:6379", RedisConfig.ConnectionString);
            RedisTool.Instance.Set("trading_date_159919", "{\"2024-06-03\":[\"09:31:00\",\"09:32:00\"]}");

            Dictionary<string, List<string>> dates = RedisTool.Instance.Get<string>("trading_date_159919").DeserializeStringToDictionary<string, List<string>>();

            Assert.Equal(new[] { "09:31:00", "09:32:00" }, dates["2024-06-03"]);
        }
    }
}
