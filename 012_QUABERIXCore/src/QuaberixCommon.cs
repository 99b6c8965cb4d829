/*
 * Shared static helpers: conversions between DateTime and numeric or string yyyyMMdd and HHmmss
 * forms, a market-code trim, deep copies through BinaryFormatter, and a WMI lookup of the OS
 * version. HsDateConvertoDateTime splits its input and delegates to the date and time parsers,
 * which report bad input as DateTime.MinValue instead of throwing.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;

namespace QUABERIX.Core
{
    public static class QuaberixCommon
    {
        /// <summary>
        /// DateTime 을 정수(yyyyMMdd)로 변환한다.
        /// </summary>
        /// <param name="date">날짜</param>
        /// <returns>정수</returns>
        public static int ConvertToHsDate(DateTime date)
        {
            try
            {
                DateTime hsDate = date.Date;
                // The time is dropped and the eight digits parse to year*10000 + month*100 + day;
                // any failure is logged and returns 0.
                return int.Parse(hsDate.ToString("yyyyMMdd"));
            }
            catch (Exception ex)
            {
                UcfContext.LogException(ex, null);
                return 0;
            }
        }

        /// <summary>
        /// hs날짜시간양식을 시스템 날짜 데이터타입으로 변경
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        public static DateTime HsDateConvertoDate(string date)
        {
            var result = DateTime.MinValue;
            try
            {
                // Anything not exactly eight characters, including null whose Length throws and is
                // caught, returns MinValue; parsing uses the current culture.
                if (date.Length != 8) return result;

                var year = date.Substring(0, 4);
                var month = date.Substring(4, 2);
                var days = date.Substring(6, 2);

                return DateTime.Parse(year + "/" + month + "/" + days);
            }
            catch (Exception e)
            {
                return result;
            }
        }

        public static DateTime HsDateConvertoTime(string time)
        {
            var result = DateTime.MinValue;
            try
            {
                // A bare time parses onto today's date, which callers ignore by reading only Hour,
                // Minute and Second.
                if (time.Length != 6) return result;

                var hour = time.Substring(0, 2);
                var min = time.Substring(2, 2);
                var second = time.Substring(4, 2);

                return DateTime.Parse(hour + ":" + min + ":" + second);
            }
            catch (Exception e)
            {
                return result;
            }
        }

        /// <summary>
        /// hs날짜시간양식을 시스템 날짜 데이터타입으로 변경
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime HsDateConvertoDateTime(string dateTime)
        {
            var result = DateTime.MinValue;

            try
            {
                if (dateTime.Length != 14)
                {
                    return result;
                }

                // A bad date half yields MinValue with the time still added; a bad time half adds
                // zero, leaving midnight.
                var date = HsDateConvertoDate(dateTime.Substring(0, 8));
                var time = HsDateConvertoTime(dateTime.Substring(8, 6));

                var resultDate = date.AddHours(time.Hour);

                resultDate = resultDate.AddMinutes(time.Minute);

                return resultDate.AddSeconds(time.Second);


            }
            catch (Exception e)
            {
                return result;
            }
        }


        public static DateTime BuildDateTime(int date, int time)
        {
            int mSec = 0;

            // Values above 999999 are HHmmss plus three millisecond digits: 123456789 gives mSec
            // 789 and time 123456.
            if (time > 999999)
            {
                mSec = time%1000;
                time /= 1000;
            }

            // The variable named sec takes the leading two digits and fills the constructor's hour
            // slot, and hour fills the seconds slot, so 93015 becomes 09:30:15.
            int sec = time / 10000;
			int min = (time % 10000) / 100;
			int hour = (time % 100);

			// Milliseconds split off above are reset, so the result always has zero milliseconds.
			mSec = 0;

			int year = date / 10000;
			int month = (date % 10000) / 100;
			int day = date % 100;

            DateTime Date = new DateTime(year, month, day, sec, min, hour, mSec);

            return Date;
        }

        /// <summary>
        /// 1StExchangeCodeInfomation-MarketCode -> HS/iFIS에서 사용하는 MarketCode
        /// </summary>
        /// <param name="marketCode"></param>
        /// <returns></returns>
        public static string ConvertMarketCodeToMic(string marketCode)
        {
            if (!string.IsNullOrEmpty(marketCode))
            {
                // Keeps the text before the first dot, so "ABC.X" gives "ABC"; a code without a
                // dot comes back whole.
                return marketCode.Split('.')[0];
            }
            return string.Empty;
        }

        public static ObservableCollection<T> Clone<T>(this ObservableCollection<T> source)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();

                // Serializing and deserializing through memory yields a deep copy; every object in
                // the graph must be serializable.
                formatter.Serialize(stream, source);

                stream.Position = 0;

                return formatter.Deserialize(stream) as ObservableCollection<T>;
            }
        }

        public static System.Collections.Generic.List<T> CloneList<T>(this T source)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();

                formatter.Serialize(stream, source);

                stream.Position = 0;

                var copy = formatter.Deserialize(stream);

                // A copy that is itself a List<T> is returned as is; otherwise the copied object
                // is wrapped in a one-element list.
                return copy as System.Collections.Generic.List<T> ?? new System.Collections.Generic.List<T> { (T)copy };
            }
        }

        public static T Clone<T>(this T source)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();

                formatter.Serialize(stream, source);

                stream.Position = 0;

                return (T)formatter.Deserialize(stream);
            }
        }

        public static string GetOSVersion()
        {
            //윈도우 운영체제 버전
            var searcher = new ManagementObjectSearcher(new SelectQuery("Win32_OperatingSystem"));
            // Returns the Version of the first Win32_OperatingSystem instance, or an empty string
            // if none.
            foreach (var os in searcher.Get())
            {
                return os["Version"].ToString();
            }
            return string.Empty;
        }

    }

}
