using System;

namespace QUABERIX.Component.BackTesting
{
    internal static class DateTimeExtensions
    {
        /// <summary>
        /// True when the value lies in [start, end], both ends included.
        /// </summary>
        public static bool Between(this DateTime value, DateTime start, DateTime end)
        {
            return value >= start && value <= end;
        }
    }
}
