/*
 * Obsolete QuoteCode subclass; its Name override keeps separate storage, and equality still
 * ignores Name.
 */
using System;

namespace QUABERIX.Common.Models
{
    [Serializable]
    [Obsolete("QuoteCode已包含Name，请使用QuoteCode，该类型弃用")]
    public class QuoteCodeWithName : QuoteCode
    {

        /// <summary>
        /// 产品名称
        /// </summary>
        public override string Name { get; set; }

    }
}
