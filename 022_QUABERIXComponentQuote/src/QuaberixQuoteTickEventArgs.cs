/*
 * Bundles a filter kind with its numeric bounds for the tick filter popup's confirm handler.
 * FilterType says which of the price, amount and time ranges hold real limits.
 */
using System;

namespace QUABERIX.Component.Quote
{
    internal class QuaberixQuoteTickEventArgs : EventArgs
    {
        private QuaberixQuoteTickFilterConditionArgs condition;

        private QuaberixQuoteTickFilterType filterType;

        /// <summary>
        /// Condition is a struct, so reading this property yields a copy, and changing that copy
        /// leaves the stored bounds as they were.
        /// </summary>
        public QuaberixQuoteTickFilterConditionArgs Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public QuaberixQuoteTickFilterType FilterType
        {
            get { return filterType; }
            set { filterType = value; }
        }

        public QuaberixQuoteTickEventArgs(QuaberixQuoteTickFilterType filterType, QuaberixQuoteTickFilterConditionArgs condition)
        {
            this.FilterType = filterType;
            this.Condition = condition;
        }
    }
}
