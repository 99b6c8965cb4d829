using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Information
{
    /// <summary>
    /// 资讯适配器：证券、基金、银行间债券的基础资料与基金净值
    /// </summary>
    public interface IInformationAdapter
    {
        /// <summary>
        /// 初始化，参数为配置中的自定义数据
        /// </summary>
        void Initialize(string customData);

        IList<IStockBasicData> GetStockBasicData(IList<QuoteCode> codes);

        IList<IFundBasicData> GetFundBasicData(IList<QuoteCode> codes);

        IList<IBankBondBasicData> GetBankBondBasicData(IList<QuoteCode> codes);

        /// <summary>
        /// 基金净值列表
        /// </summary>
        /// <param name="codes">以逗号分隔、单引号括起的产品代码，如 'A','B'</param>
        /// <param name="date">日期 yyyy-MM-dd</param>
        IFundNetWorthDataList GetFundDataList(string codes, string date);
    }
}
