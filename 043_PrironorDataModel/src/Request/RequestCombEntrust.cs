using System.Collections.Generic;
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合委托委托请求数据模型。
    /// </summary>
    public class RequestCombEntrust : ReqLMEStrategyVerify
    {
        /// <summary>
        /// 组合代码。
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 组合名称。
        /// </summary>
        public string CodeName { get; set; }
        /// <summary>
        /// 委托方向。
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托数量。
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格。
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }        
        /// <summary>
        /// 交易腿信息。
        /// </summary>
        public List<CombLeg> LegInfo { get; set; }
        /// <summary>
        /// 请求端号。
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易渠道接入代码
        /// </summary>         
        public string BrokerId { get; set; }
        /// <summary>
        /// 节点类型
        /// </summary>         
        public char AccessPlatType { get; set; }

    }
}
