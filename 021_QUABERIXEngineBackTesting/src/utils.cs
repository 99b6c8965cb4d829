/*
 * Converts dates between DateTime and packed decimal numbers whose digit groups are year, month,
 * day and optionally hour, minute and second.
 */
using System;
using System.Runtime.CompilerServices;

namespace QUABERIX.Engine.BackTesting
{
    public static class utils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ConvertTimeToInt(DateTime time)
        {
            // This keeps only the date, as YYYYMMDD: month 3 and day 5 add 300 + 5.
            return time.Year * 10000 + time.Month * 100 + time.Day;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ConvertLongToDateTime(long datetime)
        {
            // Splitting at 10^6 gives YYYYMMDD and HHmmss, and the later steps peel off two digits
            // at a time; an impossible part makes the DateTime constructor throw.
            int date = (int)(datetime / 1000000);
            int time = (int)(datetime % 1000000);
            int year = date / 10000;
            int month = (date - year * 10000) / 100;
            int day = date % 100;
            int hour = time / 10000;
            int minute = (time - hour * 10000) / 100;
            int second = time % 100;
            return new DateTime(year, month, day, hour, minute, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long ConverDateTimeToLong(DateTime dt)
        {
            // Long arithmetic is required, since a 14-digit result overflows int.
            return (((((dt.Year * 100L + dt.Month) * 100L + dt.Day) * 100L + dt.Hour) * 100L + dt.Minute) * 100L + dt.Second);
        }
    }
}
