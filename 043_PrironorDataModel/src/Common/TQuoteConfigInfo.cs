/*
 * A serializable pair of underlying contract code and month. Both start as empty strings, so a new
 * instance never holds null for either.
 */
using System;

namespace Prironor.DataModel.Common
{
    [Serializable]
    public class TQuoteConfigInfo
    {
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 月份
        /// </summary>
        public string Month { get; set; }

        public TQuoteConfigInfo()
        {
            this.UnderlyingCode = "";
            this.Month = "";
        }
    }
}
