/*
 * Groups a product account and name with its broker accounts and its strategy number-name pairs;
 * these objects carry data only.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Prironor.DataModel.Common
{
    public class StrategyNameInfo
    {
        public string CombNo { get; set; }
        public string CombName { get; set; }
    }
    public class CombProduct
    {
        public string ProdAccount { get; set; }
        public string ProductName { get; set; }
        public List<UserBase> BrokerAccountList { get; set; }
        public List<StrategyNameInfo> StrategyNameList { get; set; }
        /// <summary>
        /// Creates both lists empty, so callers can add to them at once without null checks.
        /// </summary>
        public CombProduct()
        {
            this.BrokerAccountList = new List<UserBase>();
            this.StrategyNameList = new List<StrategyNameInfo>();
        }
    }
}
