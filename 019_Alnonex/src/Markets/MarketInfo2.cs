/*
 * Holds one market's descriptive data: code, name, precision, Mic, status, a pair of code/index
 * lookup tables and its trading sessions. Each field is read and written only through its own
 * get/set pair, or the Mic property, with no validation or derived values. Setters store the given
 * reference as is, so collections handed in stay shared with the caller. Nothing ties the two
 * lookup tables together or checks that sessions are present.
 */
namespace Markets
{
    using QUABERIX.QuoteAdapter.QuoteCommon;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class MarketInfo2
    {
        private string marketCode;
        private string marketName;
        private int precision;
        private string mic;
        private Alnonex.Framework.Communication.MarketStatus marketStatus;
        /// <summary>
        /// Maps a code to an int index; indexToCode holds the reverse direction, and each is set on
        /// its own, so callers must keep the two consistent themselves.
        /// </summary>
        private Dictionary<string, int> codeToIndex;
        private Dictionary<int, string> indexToCode;
        private List<Sessions.TradingSession> sessions;

        /// <summary>
        /// NoInlining keeps every accessor a real call, so it shows up as its own frame in stack
        /// traces and profilers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMarketCode()
        {
            return this.marketCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMarketCode(string value)
        {
            this.marketCode = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMarketName()
        {
            return this.marketName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMarketName(string value)
        {
            this.marketName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetPrecision()
        {
            return this.precision;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPrecision(int value)
        {
            this.precision = value;
        }

        public string Mic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.mic;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.mic = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alnonex.Framework.Communication.MarketStatus GetMarketStatus()
        {
            return this.marketStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMarketStatus(Alnonex.Framework.Communication.MarketStatus value)
        {
            this.marketStatus = value;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so adding or removing entries through it
        /// changes this object's state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, int> GetCodeToIndex()
        {
            return this.codeToIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCodeToIndex(Dictionary<string, int> value)
        {
            this.codeToIndex = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<int, string> GetIndexToCode()
        {
            return this.indexToCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIndexToCode(Dictionary<int, string> value)
        {
            this.indexToCode = value;
        }

        /// <summary>
        /// A null list is returned as is when SetSessions was never called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Sessions.TradingSession> GetSessions()
        {
            return this.sessions;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSessions(List<Sessions.TradingSession> value)
        {
            this.sessions = value;
        }
    }
}
