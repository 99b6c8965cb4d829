/*
 * Base for stored revision records. Each instance keeps a time and builds a RevisonId from the
 * Unix seconds of that time plus the first eight characters of a new GUID, so two records made in
 * the same second still get different ids.
 */
using LiteDB;
using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// 基础修订
    /// </summary>
    public abstract class AbstractRevison
    {
        public AbstractRevison(DateTime time)
        {
            this.Time = time;
            //数据版本
            RevisonId = $"{GetTimestamp(time)}_{Guid.NewGuid().ToString().Substring(0, 8)}";
        }
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string RevisonId { get; set; }

        public ObjectId Id { get; set; }

        private static int GetTimestamp(DateTime time)
        {
            var start = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Start is the Unix epoch shown in local time (08:00 on 1 Jan 1970 at UTC+8), so a
            // local time gives Unix seconds, truncated to int.
            return (int)(time - start).TotalSeconds;
        }
    }
}
