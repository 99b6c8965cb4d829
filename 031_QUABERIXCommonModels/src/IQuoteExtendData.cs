namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 行情扩展接口.负责给行情数据添加扩展属性
    /// </summary>
    public interface IQuoteExtendData
    {
        /// <summary>
        /// 找到的国债代码
        /// </summary>      
        string GilCode { get; set; }
        /// <summary>
        /// 找到的股票代码
        /// </summary>      
        string ProdCode { get; set; }
        /// <summary>
        /// 找到的股市代码
        /// </summary>
        string MarketCode { get; set; }
    }
}
