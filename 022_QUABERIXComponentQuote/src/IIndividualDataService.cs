using System.Collections.Generic;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Watchlist groups and the instruments in them; every instrument call is scoped to a group.
    /// </summary>
    public interface IIndividualDataService
    {
        /// <summary>
        /// Lets a caller check a group before passing it to the add or update methods.
        /// </summary>
        bool CheckValid(IndividualGroup group);

        /// <summary>
        /// 获得个人分组列所有关键字
        /// </summary>
        /// <returns></returns>
        int GetPrimaryKey();

        /// <summary>
        /// 添加自选分组
        /// </summary>
        /// <returns></returns>
        void AddInividualMarket(IndividualGroup group);

        /// <summary>
        /// 删除自选分组
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        void DeleteInividualMarket(IndividualGroup group);

        /// <summary>
        /// 添加自选中的品种
        /// </summary>
        /// <param name="code"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        void Add(QuoteCode code, IndividualGroup group);

        /// <summary>
        /// 删除自选中的品种
        /// </summary>
        /// <param name="code"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        void Delete(QuoteCode code, IndividualGroup group);

        /// <summary>
        /// 更改自选中的品种
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <param name="group"></param>
        /// <returns></returns>
        void Update(QuoteCode oldValue, QuoteCode newValue, IndividualGroup group);

        /// <summary>
        /// 更新自选分组
        /// </summary>
        /// <returns></returns>
        void UpdateMarket(IndividualGroup group);

        /// <summary>
        /// 查询所有自选中的品种
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        List<QuoteCode> Query(IndividualGroup group);

        /// <summary>
        /// 查询所有个人报价模板（即分组）
        /// </summary>
        /// <returns></returns>
        List<IndividualGroup> QueryInividualMarket();
    }
}
