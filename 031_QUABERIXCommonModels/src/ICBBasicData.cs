namespace QUABERIX.Common.Models
{
    
    /// <summary>
    /// 可转债基础数据
    /// </summary>
    public interface ICBBasicData : IQuoteExtendData
    {

        /// <summary>
        /// 转股价格
        /// </summary>
        decimal CBConverPrice { get; set; }

        /// <summary>
        /// 纯债价值
        /// </summary>
        decimal CBInfoBlance { get; set; }

    }//public interface ICBBasicData : IQuoteExtendData
}
