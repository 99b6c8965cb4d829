/*
 * Groups a market's code and name with a list of CommonIndex entries. The list is whatever
 * reference the caller assigns, so it starts as null and is shared with the caller rather than
 * copied.
 */
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 指数所属市场
    /// </summary>
    public class GlobalIndexModel
    {
        private string _marketCode;
        private string _marketName;
        private List<CommonIndex> _commonIndexs;
        /// <summary>
        /// 获取或设置 市场代码
        /// </summary>
        public string MarketCode
        {
            get { return _marketCode; }
            set { _marketCode = value; }
        }
        /// <summary>
        /// 获取或设置 市场名称
        /// </summary>
        public string MarketName
        {
            get { return _marketName; }
            set { _marketName = value; }
        }

        /// <summary>
        /// Nothing here ties each entry's MarketCode to this object's MarketCode; whoever fills the
        /// list keeps them consistent.
        /// </summary>
        public List<CommonIndex> CommonIndexs
        {
            get { return _commonIndexs; }
            set { _commonIndexs = value; }
        }
    }
}
