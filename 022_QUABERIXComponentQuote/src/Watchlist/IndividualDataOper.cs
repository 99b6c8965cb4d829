using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Controls;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股菜单操作: the watchlist as menus (InvidualMenu, ID = position of the group) and the
    /// stocks of all menus, each carrying the ID of its menu in IndividualMenuId.
    /// </summary>
    public class IndividualDataOper
    {
        private readonly IndividualManager manager;

        public IndividualDataOper(IndividualManager manager)
        {
            this.manager = manager;
        }

        /// <summary>
        /// 所有自选股菜单
        /// </summary>
        public List<InvidualMenu> GetInvidualMenus()
        {
            var menus = new List<InvidualMenu>();
            List<string> names = manager.GetIndividualGroup();
            for (int i = 0; i < names.Count; i++)
            {
                menus.Add(new InvidualMenu { ID = i.ToString(), Name = names[i], StockCount = manager.GetIndividualStock(names[i]).Count });
            }
            return menus;
        }

        /// <summary>
        /// 所有菜单中的自选股, one entry per menu a stock is in
        /// </summary>
        public List<QuoteCode> GetIndividualStocks()
        {
            var stocks = new List<QuoteCode>();
            List<string> names = manager.GetIndividualGroup();
            for (int i = 0; i < names.Count; i++)
            {
                foreach (QuoteCode code in manager.GetIndividualStock(names[i]))
                {
                    code.IndividualMenuId = i.ToString();
                    stocks.Add(code);
                }
            }
            return stocks;
        }

        /// <summary>
        /// 从自选股菜单中删除品种
        /// </summary>
        /// <param name="prodCode">品种代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="menuId">菜单ID</param>
        /// <param name="save">whether the change is written; the manager writes every change</param>
        /// <param name="allMenus">删除所有菜单中的该品种</param>
        public void RemoveStock(string prodCode, string marketCode, string menuId, bool save, bool allMenus)
        {
            List<string> names = manager.GetIndividualGroup();
            int index;
            for (int i = 0; i < names.Count; i++)
            {
                if (allMenus || (int.TryParse(menuId, out index) && index == i))
                {
                    manager.RemoveIndividualStock(prodCode, marketCode, names[i]);
                }
            }
        }
    }
}
