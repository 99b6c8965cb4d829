/*
 * Shifts DateTime values between UTC offsets given in minutes, with 480 (the CCT constant) as the
 * default target, and picks the earlier or later of two times.
 */
using System;
namespace QUABERIX.Component.Quote.Common
{
    public static class TimeZoneHelper
    {
        public static readonly string TIME_ZONE_CCT = "CCT";
        public static readonly int CCT_OFFSET_MINS = 480;
        public static DateTime ConveterTimeZone(this DateTime time, int offsetMins, int dstFlag, int targetOffsetMins = 480)
        {
            // Example: offsetMins 0, dstFlag 1 and the default target give 480 - 0 - 60 = 420
            // minutes added.
            return time.AddMinutes(targetOffsetMins - offsetMins - (dstFlag == 1 ? 60 : 0));
        }
        public static DateTime Min(DateTime dateTime1, DateTime dateTime2)
        {
            // When the two times are equal, Min returns dateTime1 and Max returns dateTime2.
            if (!(dateTime1 > dateTime2))
            {
                return dateTime1;
            }
            return dateTime2;
        }
        public static DateTime Max(DateTime dateTime1, DateTime dateTime2)
        {
            if (!(dateTime1 > dateTime2))
            {
                return dateTime2;
            }
            return dateTime1;
        }
    }
}
