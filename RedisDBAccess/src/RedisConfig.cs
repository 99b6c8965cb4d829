using System.Configuration;

namespace RedisDBAccess
{
    /// <summary>
    /// Where the Redis server of the history quotes is: the appSettings key RedisConnectionString
    /// of the program's config file, in CSRedis form ("host:port,password=...,defaultDatabase=0").
    /// </summary>
    public static class RedisConfig
    {
        public const string SettingKey = "RedisConnectionString";

        public const string DefaultConnectionString = "127.0.0.1:6379";

        public static string ConnectionString
        {
            get
            {
                string value = ConfigurationManager.AppSettings[SettingKey];
                return string.IsNullOrWhiteSpace(value) ? DefaultConnectionString : value;
            }
        }
    }
}
