using Prironor.DataModel.TradeCmd;

namespace Prironor.Plugin.Trade.ViewModel
{
    public partial class LoopOrderModel
    {
        /// <summary>
        /// 组合下单界面提交循环委托
        /// </summary>
        public void MonitorLoopData(LoopOrder c)
        {
            this.AddLoopOrder(c);
        }
    }
}
