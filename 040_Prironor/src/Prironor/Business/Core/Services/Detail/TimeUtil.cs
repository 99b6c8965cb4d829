/*
 * GetTimestamp counts milliseconds since 1970-01-01 using local DateTime.Now, so it follows the
 * local clock rather than UTC.
 */
using System;

namespace Prironor.Business.Core.Services.Detail {
    public static class TimeUtil {
        public const int MaxTimeSpan = 15000;
        public const int MinTimeSpan = 300;
        public const int TimeSpanCount = 50;
        public static long GetTimestamp() {
            return (long)((DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds);
        }

    }
}
