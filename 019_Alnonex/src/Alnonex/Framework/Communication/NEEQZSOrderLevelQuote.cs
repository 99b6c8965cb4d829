/*
 * Splits a native combined NEEQ ZS quote into its order part and its level part. Each part is
 * wrapped in its managed counterpart, NEEQZSOrderQuote or NEEQZSLevelQuote, so callers only see
 * the interfaces.
 */
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class NEEQZSOrderLevelQuote : INEEQZSOrderLevelQuote
    {
        private CH5INEEQZSOrderLevelQuote mgrNEEQZSOrderLevelQuote = null;
        internal NEEQZSOrderLevelQuote(CH5INEEQZSOrderLevelQuote neeqZSOrderLevelQuote)
        {
            this.mgrNEEQZSOrderLevelQuote = neeqZSOrderLevelQuote;
        }

        #region INEEQZSOrderLevelQuote 成员

        public INEEQZSOrderQuote GetNEEQZSOrderQuoteInfo()
        {
            // A fresh wrapper is built on every call; a missing native part gives null rather than
            // an empty wrapper, and the level getter below does the same.
            CH5INEEQZSOrderQuote orderQuote = this.mgrNEEQZSOrderLevelQuote.GetNEEQZSOrderQuoteInfo();
            if (orderQuote != null)
                return new NEEQZSOrderQuote(orderQuote);
            else
                return null;
        }

        public INEEQZSLevelQuote GetNEEQZSLevelQuoteInfo()
        {
            CH5INEEQZSLevelQuote levelQuote = this.mgrNEEQZSOrderLevelQuote.GetNEEQZSLevelQuoteInfo();
            if(levelQuote != null)
                return new NEEQZSLevelQuote(levelQuote);
            else
                return null;
        }

        #endregion
    }
}
