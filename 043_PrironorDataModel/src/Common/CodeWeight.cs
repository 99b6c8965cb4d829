/*
 * Serializable record for one instrument leg of a combination: exchange and code, the latest, best
 * bid and best ask prices, a weight, two lot counts, contract unit, a buy/sell char, option type
 * and price step. CombInfo keeps these as the values of its buy and sell dictionaries.
 */
using System;

namespace Prironor.DataModel.Common
{
    [Serializable]
    public class CodeWeight
    {
        public string ExchangeType { get; set; }
        public string ExchangeName { get; set; }

        public string EntrustCode { get; set; }
        public string CodeName { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 买一价
        /// </summary>
        public double BidPrice1 { get; set; }
        /// <summary>
        /// 卖一价
        /// </summary>
        public double AskPrice1 { get; set; }
        public double Weight { get; set; }
        public int Amount { get; set; }
        /// <summary>
        /// AmountCal sits beside Amount as a second lot count, and nothing in this class ties the
        /// two together.
        /// </summary>
        public int AmountCal { get; set; }
        public double ContractUnit { get; set; }
        public char EntrustBs { get; set; }
        /// <summary>
        /// 期权类型 Call看涨 or Put看跌
        /// </summary>
        public char OptionType { get; set; }
        /// <summary>
        /// 变动价位，上期所代表不同合约的最小变动价位,郑州--大连--中金-上海能源在maincontract类做了同样属性
        /// </summary>
        public double StepPrice { get; set; }

        public CodeWeight()
        {
            this.LastPrice = 0;
        }
    }
}
