using System;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// 期权合约行情数据
    /// 包括认购(认沽),行权价,合约月份,最新价,持仓量,涨跌幅,单位
    /// </summary>
    public interface IOptionData
    {
        /// <summary>
        /// 合约类型（认购看涨，认沽看跌）
        /// C:看涨   P:看跌
        /// </summary>
        string ContractType { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        DateTime ExpirationDate { get; set; }
        /// <summary>
        /// 行权价
        /// </summary>
        string StrikePrice { get; set; }
        /// <summary>
        /// 合约简称
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// 合约收盘价
        /// </summary>
        string ClosePrice { get; set; }
    }
}
