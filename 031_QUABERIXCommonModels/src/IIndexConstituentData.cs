namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 指数成份数据
    /// </summary>
    public interface IIndexConstituentData
    {
        /// <summary>
        /// 证券代码
        /// </summary>      
        string ProdCode { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        string MarketCode { get; set; }
    }
}
