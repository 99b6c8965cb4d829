using System;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// 改单记录：撤掉原单后按此记录重新委托
    /// </summary>
    public class ModiPriceStruct
    {
        public Int32 RequestId { get; set; }
        public Int32 EntrustNo { get; set; }
        public String FundAccount { get; set; }
        public String BrokerID { get; set; }
        public Char AccessPlatType { get; set; }
        public String ProdAccount { get; set; }
        public String CombiNo { get; set; }
        public String ExchangeType { get; set; }
        public String EntrustCode { get; set; }
        public Char EntruseBs { get; set; }
        public Char EntruseKp { get; set; }
        public Double EntrusePrice { get; set; }
        public Int32 EntruseAmount { get; set; }
        public Char Hedge { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public Char statues { get; set; }
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime Time { get; set; }
    }
}
