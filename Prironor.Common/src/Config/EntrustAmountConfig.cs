using System.Collections.Generic;
using System.Linq;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 默认委托数量设置: the volume an order pad starts with for an exchange, a product or a
    /// contract; the most specific matching item wins, and 1 is used when none matches.
    /// </summary>
    public class EntrustAmountConfig
    {
        public const int DefaultAmount = 1;

        public List<EntrustAmountConfigInfo> EntrustAmountConfigInfos { get; set; } = new List<EntrustAmountConfigInfo>();

        public int GetEntrustAmount(string exchangeType, string hqTypeCode, string code)
        {
            var match = EntrustAmountConfigInfos
                .Where(i => i.Amount > 0 && Matches(i.ExchangeType, exchangeType) && Matches(i.HQTypeCode, hqTypeCode) && Matches(i.ContractCode, code))
                .OrderByDescending(i => Specific(i.ContractCode) * 4 + Specific(i.HQTypeCode) * 2 + Specific(i.ExchangeType))
                .FirstOrDefault();
            return match?.Amount ?? DefaultAmount;
        }

        private static bool Matches(string filter, string value)
        {
            return Specific(filter) == 0 || filter.Trim() == value;
        }

        private static int Specific(string filter)
        {
            return string.IsNullOrWhiteSpace(filter) || ConfigManager.GetInstance().IsAllExsits(filter) ? 0 : 1;
        }
    }

    public class EntrustAmountConfigInfo
    {
        public string ExchangeType { get; set; }

        public string HQTypeCode { get; set; }

        public string ContractCode { get; set; }

        /// <summary>
        /// 默认委托数量
        /// </summary>
        public int Amount { get; set; }
    }
}
