/*
 * Carries the two inputs of a notice query, a market code and an unsigned notice type, which are
 * set together through the constructor.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public class NoticeQueryParam
    {
        private uint _noticeType;
        private string _marketCode;

        /// <summary>
        /// There is no parameterless constructor, so every instance starts with both values; a null
        /// marketCode is stored as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoticeQueryParam(string marketCode, uint noticeType) {
            MarketCode = marketCode;
            NoticeType = noticeType;
        }

        public uint NoticeType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _noticeType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _noticeType = value; }
        }
        public string MarketCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _marketCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _marketCode = value; }
        }
    }
}
