namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 新股详细信息，包括申购当天日期，申购代码，申购上限，发行价格，发行总数
    /// </summary>
    public interface INewSharesItem
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        string ProdCode { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        string ProdName { get; set; }
        /// <summary>
        /// 申购日期
        /// </summary>
        string ApplyDate { get; set; }
        /// <summary>
        /// 申购代码
        /// </summary>
        string ApplyCode { get; set; }
        /// <summary>
        /// 申购上限
        /// </summary>
        string ApplyLimit { get; set; }
        /// <summary>
        /// 发行价格
        /// </summary>
        string ApplyPrice { get; set; }
        /// <summary>
        /// 发行市值(发行总数)
        /// </summary>
        string TotalAmount { get; set; } 
    }
}
