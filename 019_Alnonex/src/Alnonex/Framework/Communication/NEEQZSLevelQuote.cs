/*
 * Read-through wrapper over a native NEEQ ZS level quote, exposing its time fields and level count
 * and fetching bid and offer levels by number. The bid and offer lookups work the same way: ask
 * the native object, then wrap a non-null result in a new NEEQZSLevel or return null.
 */
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class NEEQZSLevelQuote: INEEQZSLevelQuote
    {
        private CH5INEEQZSLevelQuote mgrNEEQZSLevelQuote = null;
        internal NEEQZSLevelQuote(CH5INEEQZSLevelQuote neeqZSLevelQuote)
        {
            this.mgrNEEQZSLevelQuote = neeqZSLevelQuote;
        }

        #region INEEQZSLevelQuote 成员

        public uint Timestamp
        {
            get { return this.mgrNEEQZSLevelQuote.GetTimestamp(); }
        }

        public int Times
        {
            get { return this.mgrNEEQZSLevelQuote.GetTimes(); }
        }

        public int Second
        {
            get { return this.mgrNEEQZSLevelQuote.GetSecond(); }
        }

        public int Levels
        {
            get { return this.mgrNEEQZSLevelQuote.GetLevels(); }
        }

        public NEEQZSLevel GetBidLevelInfo(int levelNo)
        {
            // levelNo is passed to the native call unchanged; no bounds check against Levels is
            // made here, and the offer lookup below behaves the same.
            CH5NEEQZSLevel level= this.mgrNEEQZSLevelQuote.GetBidLevelInfo(levelNo);
            if (level != null)
                return new NEEQZSLevel(level);
            else
                return null;
        }

        public NEEQZSLevel GetOfferLevelInfo(int levelNo)
        {
            CH5NEEQZSLevel level= this.mgrNEEQZSLevelQuote.GetOfferLevelInfo(levelNo);
            if (level != null)
                return new NEEQZSLevel(level);
            else
                return null;
        }

        #endregion
    }
}
