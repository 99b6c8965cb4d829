/*
 * Read-through wrapper over a native NEEQ XY order quote. The header properties query the native
 * object on every access, and GetXYOrderInfo turns the native order at an index into a new
 * NEEQXYOrder, or null.
 */
using h5apiCharp;

namespace Alnonex.Framework.Communication
{
    internal class NEEQXYOrderQuote : INEEQXYOrderQuote
    {
        private CH5INEEQXYOrderQuote mgrNEEQXYOrderQuote = null;
        internal NEEQXYOrderQuote(CH5INEEQXYOrderQuote neeqXYOrderQuote)
        {
            this.mgrNEEQXYOrderQuote = neeqXYOrderQuote;
        }

        #region INEEQXYOrderQuote 成员

        public uint Timestamp
        {
            get { return this.mgrNEEQXYOrderQuote.GetTimestamp(); }
        }

        public int AnsType
        {
            get { return this.mgrNEEQXYOrderQuote.GetAnsType(); }
        }

        public int OrderCount
        {
            get { return this.mgrNEEQXYOrderQuote.GetOrderCount(); }
        }

        public NEEQXYOrder GetXYOrderInfo(int index)
        {
            // No range check is made against OrderCount here; the index goes to the native call as
            // given, and a null result passes through as null.
            CH5NEEQXYOrder order = this.mgrNEEQXYOrderQuote.GetXYOrderInfo(index);
            if (order != null)
                return new NEEQXYOrder(order);
            else
                return null;
        }

        #endregion
    }
}
