/*
 * Data holders for one date's results. DailyRecord gathers keyed RecordInfo values,
 * AnnouncementInfo messages and SignalInfo price points for that date. Every item carries a
 * MapType, and each constructor defaults it to Sub.
 */
using System;
using System.Collections.Generic;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// 公告数据信息
    /// </summary>
    public class AnnouncementInfo
    {

        public AnnouncementInfo()
        {

            this.MapType = MapType.Sub;

        }

        public DateTime DateTime { get; set; }

        public String Title { get; set; }

        public String Message { get; set; }

        public MapType MapType { get; set; }

    }


    /// <summary>
    /// 信号数据信息
    /// </summary>
    public class SignalInfo
    {


        public SignalInfo()
        {

            // SignalType defaults to Signal unless the caller sets another value.
            this.SignalType = SignalType.Signal;

            this.MapType = MapType.Sub;

        }


        public DateTime DateTime { get; set; }

        public Double Price { get; set; }

        public SignalType SignalType { get; set; }

        public MapType MapType { get; set; }

    }


    /// <summary>
    /// 每日收益数据信息
    /// </summary>
    public class RecordInfo
    {


        public RecordInfo()
        {

            // PointType defaults to Line unless the caller sets another value.
            this.PointType = PointType.Line;

            this.MapType = MapType.Sub;

        }


        public DateTime DateTime { get; set; }

        public String Key { get; set; }

        /// <summary>
        /// Nullable, so a record may carry a key with no value for its date.
        /// </summary>
        public Double? Value { get; set; }

        public PointType PointType { get; set; }

        public MapType MapType { get; set; }

    }


    /// <summary>
    /// 收益数据
    /// </summary>
    public class DailyRecord
    {


        public DailyRecord()
        {

            // All three lists start empty, so callers can add items right after construction
            // without null checks; the public setters can still replace them, null included.
            Records = new List<RecordInfo>();

            Announcements = new List<AnnouncementInfo>();

            Signals = new List<SignalInfo>();

        }


        public DateTime DateTime { get; set; }

        public List<RecordInfo> Records { get; set; }

        public List<AnnouncementInfo> Announcements { get; set; }

        public List<SignalInfo> Signals { get; set; }

    }

}
