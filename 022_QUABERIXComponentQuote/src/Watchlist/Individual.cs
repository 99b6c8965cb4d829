using QUABERIX.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自选股数据服务: the group/instrument calls of IIndividualDataService over the shared
    /// watchlist (UserContext.IndividualManager). A group's ID is its position in the stored order.
    /// </summary>
    public class Individual : IIndividualDataService
    {
        private static IndividualManager Manager
        {
            get { return UserContext.IndividualManager; }
        }

        public bool CheckValid(IndividualGroup group)
        {
            return group != null && !string.IsNullOrEmpty(group.Name);
        }

        public int GetPrimaryKey()
        {
            return Manager.GetIndividualGroup().Count;
        }

        public void AddInividualMarket(IndividualGroup group)
        {
            Manager.AddIndividualGroup(group.Name);
        }

        public void DeleteInividualMarket(IndividualGroup group)
        {
            Manager.RemoveIndividualGroup(group.Name);
        }

        public void Add(QuoteCode code, IndividualGroup group)
        {
            Manager.AddIndividualStock(new List<QuoteCode> { code }, group.Name);
        }

        public void Delete(QuoteCode code, IndividualGroup group)
        {
            Manager.RemoveIndividualStock(new List<QuoteCode> { code }, group.Name);
        }

        public void Update(QuoteCode oldValue, QuoteCode newValue, IndividualGroup group)
        {
            // The new code takes the place of the old one in the group.
            int index = Manager.GetIndividualStock(group.Name).FindIndex(p => p.Equals(oldValue));
            Delete(oldValue, group);
            Add(newValue, group);
            if (index >= 0)
            {
                Manager.MoveIndividualStock(new List<QuoteCode> { newValue }, index, group.Name);
            }
        }

        public void UpdateMarket(IndividualGroup group)
        {
            // The group is found by its ID and renamed to the group's Name.
            List<string> names = Manager.GetIndividualGroup();
            if (group.ID >= 0 && group.ID < names.Count)
            {
                Manager.ReNameIndividualGroup(names[group.ID], group.Name);
            }
        }

        public List<QuoteCode> Query(IndividualGroup group)
        {
            return Manager.GetIndividualStock(group.Name);
        }

        public List<IndividualGroup> QueryInividualMarket()
        {
            return Manager.GetIndividualGroup().Select((name, index) => new IndividualGroup(name, name == Manager.IndividualStockName, Manager.GetIndividualStock(name).Count) { ID = index }).ToList();
        }
    }
}
