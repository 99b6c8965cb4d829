using System.Collections.Generic;
using Newtonsoft.Json;

namespace RedisDBAccess.RedisCRUD
{
    public static class RedisExtensions
    {
        /// <summary>
        /// The JSON object held in a Redis value as a dictionary; null for a missing (null) value.
        /// </summary>
        public static Dictionary<TKey, TValue> DeserializeStringToDictionary<TKey, TValue>(this string json)
        {
            if (json == null)
            {
                return null;
            }
            return JsonConvert.DeserializeObject<Dictionary<TKey, TValue>>(json);
        }
    }
}
