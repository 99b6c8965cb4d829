/*
 * Event arguments carrying one QuoteCode, set by the constructor and readable or replaceable
 * through StockParam.
 */
using System;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 标的事件参数
    /// </summary>
    public class StockEventArgs : EventArgs
    {
        private QuoteCode _StockParam;

        /// <summary>
        /// 标的参数
        /// </summary>
        public QuoteCode StockParam
        {
            get { return _StockParam; }
            set { _StockParam = value; }
        }


        public StockEventArgs(QuoteCode stockParam)
        {
            // No null check is made, so a null code reaches handlers as is.
            this.StockParam = stockParam;
        }
    }
}
