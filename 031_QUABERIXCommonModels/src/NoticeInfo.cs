/*
 * Groups notice data as plain holders with no logic. A notice carries an unsigned type code and a
 * list of news items, and each news item has its own unsigned type code and a text body.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public class NoticeInfo
    {
        private uint _noticeType;
        /// <summary>
        /// Null until assigned, because the constructor sets nothing; to callers an empty list and
        /// a null one are different states.
        /// </summary>
        private List<NewsInfo> _newsInfos;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoticeInfo() { }

        public uint NoticeType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _noticeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _noticeType = value; }
        }
        public List<NewsInfo> NewsInfos {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _newsInfos; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _newsInfos = value; }
        }
    }

    public class NewsInfo
    {
        private uint _newsType;
        /// <summary>
        /// May be null or empty, because the setter stores any value unchanged.
        /// </summary>
        private string _newsContent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public NewsInfo() { }

        public uint NewsType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _newsType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _newsType = value; }
        }
        public string NewsContent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _newsContent; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _newsContent = value; }
        }
    }
}
