/*
 * Holds one trading session of a market: code, name, type, a start and end time, and its list of
 * trade sections. Every field is exposed through its own get/set pair with no validation, so
 * nothing checks that startTime comes before endTime or that the strings are non-empty. The
 * sections list is stored and returned by reference, so the caller and this object share it.
 */
namespace Sessions
{
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class TradingSession
    {
        private string sessionCode;
        private string sessionName;
        private string sessionType;
        /// <summary>
        /// Plain ints with no unit enforced here; producers and consumers must agree on the
        /// encoding.
        /// </summary>
        private int startTime;
        private int endTime;
        private List<QUABERIX.Common.Models.TradeSection> tradeSections;

        /// <summary>
        /// NoInlining keeps each accessor a separate call that shows up as its own frame in stack
        /// traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSessionCode()
        {
            return this.sessionCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSessionCode(string value)
        {
            this.sessionCode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSessionName()
        {
            return this.sessionName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSessionName(string value)
        {
            this.sessionName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSessionType()
        {
            return this.sessionType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSessionType(string value)
        {
            this.sessionType = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetStartTime()
        {
            return this.startTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetStartTime(int value)
        {
            this.startTime = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetEndTime()
        {
            return this.endTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEndTime(int value)
        {
            this.endTime = value;
        }

        /// <summary>
        /// Returns the stored list itself; a caller that edits it changes this session's sections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<QUABERIX.Common.Models.TradeSection> GetTradeSections()
        {
            return this.tradeSections;
        }

        /// <summary>
        /// A null list is kept as is, so readers must handle a session that has no sections set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTradeSections(List<QUABERIX.Common.Models.TradeSection> value)
        {
            this.tradeSections = value;
        }
    }
}
