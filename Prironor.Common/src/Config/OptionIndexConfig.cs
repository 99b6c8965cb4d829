using System;
using System.Globalization;

namespace Prironor.Common.Config
{
    /// <summary>
    /// 标的价格取法: from put-call parity of the month's options (ETF) or the underlying's latest
    /// price (Lately).
    /// </summary>
    public enum TargetModel
    {
        ETF,
        Lately
    }

    /// <summary>
    /// 波动率取法: each option's implied volatility, or the underlying's historical volatility.
    /// </summary>
    public enum VolatilityModel
    {
        Implied,
        Historyide
    }

    /// <summary>
    /// 期权指标参数, kept per installation in the OptionIndexConfig file under AppConfigs.
    /// </summary>
    public class OptionIndexConfig : XmlAttributeConfig
    {
        /// <summary>
        /// 无风险利率 (a year, 0.03 = 3%)
        /// </summary>
        public double RiskFreeRate { get; set; } = 0.03;

        /// <summary>
        /// 股息率 (a year)
        /// </summary>
        public double Dividend { get; set; }

        /// <summary>
        /// 隐含波动率求解上限
        /// </summary>
        public double FloatTop { get; set; } = 5;

        /// <summary>
        /// 隐含波动率求解下限
        /// </summary>
        public double FloatFloor { get; set; } = 0.0001;

        public TargetModel TargetModel { get; set; } = TargetModel.ETF;

        public VolatilityModel VolatilityModel { get; set; } = VolatilityModel.Implied;

        /// <summary>
        /// 剩余天数: calendar days from the trade date to the expiry date (both yyyyMMdd), never
        /// below 0; 0 when either date does not parse.
        /// </summary>
        public int GetYTE(int tradeDate, int exeEndDate)
        {
            DateTime from, to;
            if (!DateTime.TryParseExact(tradeDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out from)
                || !DateTime.TryParseExact(exeEndDate.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out to))
            {
                return 0;
            }
            return Math.Max(0, (int)(to - from).TotalDays);
        }
    }
}
