/*
 * Holds one index entry as three plain strings (product code, market code and market name). Each
 * is read and written through a property over its own backing field with no checks, so any of them
 * may stay null.
 */
namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 常用指数
    /// </summary>
    public class CommonIndex
    {
        private string _prodCode;
        private string _marketCode;
        private string _marketName;
        /// <summary>
        /// 获取或设置 产品代码
        /// </summary>
        public string ProdCode
        {
            get { return _prodCode; }
            set { _prodCode = value; }
        }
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
    }
}
