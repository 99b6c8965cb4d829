using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.TradeCmd.Model;

namespace Prironor.Plugin.TradeCmd.ViewModel
{
    /// <summary>
    /// 委托汇总：委托，按合约汇总的成交，成交留下的持仓，各委托的成交
    /// </summary>
    public class OrderSummaryViewModel : ViewModelBase
    {
        public OrderSummaryViewModel(ObservableCollection<OrderInfo> orders)
        {
            this.Orders = orders;
            this.ContractSummaryColl = new ObservableCollection<ContractSummary>();
            foreach (IGrouping<string, OrderInfo> group in orders.Where(o => o.BusinessAmount > 0).GroupBy(o => o.ContractCode))
            {
                ContractSummary summary = new ContractSummary { ContractCode = group.Key };
                List<OrderInfo> buys = group.Where(o => o.Bs == '1').ToList();
                List<OrderInfo> sells = group.Where(o => o.Bs != '1').ToList();
                summary.BuyAmount = buys.Sum(o => o.BusinessAmount);
                summary.SellAmount = sells.Sum(o => o.BusinessAmount);
                // 成交均价按成交量加权
                summary.BuyPrice = summary.BuyAmount == 0 ? 0 : buys.Sum(o => o.BusinessAmount * o.BusinessPrice) / summary.BuyAmount;
                summary.SellPrice = summary.SellAmount == 0 ? 0 : sells.Sum(o => o.BusinessAmount * o.BusinessPrice) / summary.SellAmount;
                this.ContractSummaryColl.Add(summary);
            }
            this.HoldColl = new ObservableCollection<ContractSummary>(this.ContractSummaryColl.Where(s => s.NetAmount != 0));

            List<RspQryBusiness> trades = ClientService.GetInstance().GetAllTrades("");
            this.TradeColl = new ObservableCollection<RspQryBusiness>(orders.SelectMany(o => o.GetBusinesses(trades)));
        }

        public ObservableCollection<OrderInfo> Orders { get; private set; }

        public ObservableCollection<ContractSummary> ContractSummaryColl { get; private set; }

        public ObservableCollection<ContractSummary> HoldColl { get; private set; }

        public ObservableCollection<RspQryBusiness> TradeColl { get; private set; }
    }
}
