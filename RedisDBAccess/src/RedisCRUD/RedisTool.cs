using System;
using CSRedis;

namespace RedisDBAccess.RedisCRUD
{
    /// <summary>
    /// The one Redis client of the program, opened on first use at RedisConfig.ConnectionString.
    /// </summary>
    public static class RedisTool
    {
        private static readonly Lazy<CSRedisClient> instance = new Lazy<CSRedisClient>(() => new CSRedisClient(RedisConfig.ConnectionString));

        public static CSRedisClient Instance
        {
            get { return instance.Value; }
        }
    }
}
