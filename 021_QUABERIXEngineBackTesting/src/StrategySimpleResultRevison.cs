/*
 * Summary record of one backtest run: its date span, starting balance, run time in seconds and
 * headline metrics, plus the strategy code that ran and ids linking to the full result revision
 * and the backtest.
 */
using LiteDB;
using System;

namespace QUABERIX.Engine.BackTesting
{
    /// <summary>
    /// 策略简要结果修订
    /// </summary>
    public class StrategySimpleResultRevison : AbstractRevison
    {

        /// <summary>
        /// Each new summary starts with SpeedOfProgress at 1, and the given time goes to the base
        /// class, which builds RevisonId from it.
        /// </summary>
        public StrategySimpleResultRevison(DateTime time) :base(time)
        {
            SpeedOfProgress = 1;
        }
        //是否固定
        public bool Sticked { get; set; }

        //策略名称
        public string StrategyName { get; set; }

        //开始时间
        public DateTime StartDate { get; set; }

        //结束时间
        public DateTime EndDate { get; set; }

        //策略初始资金
        public string StartBalance { get; set; }

        //花费时间（秒）
        public double CostTime { get; set; }

        //阿尔法
        public double Alpha { get; set; }

        //基准收益
        public double BenchmarkProfit { get; set; }

        //贝塔
        public double Beta { get; set; }

        //最大回撤
        public double MaxDrawdown { get; set; }

        //策略收益
        public double StrategyProfit { get; set; }

        //夏普率
        public double Sharp { get; set; }

        //结果文件ID
        public string ResultRevisonId { get; set; }

        //策略代码
        public string StrategyContent { get; set; }

        //速度
        public decimal SpeedOfProgress { get; set; }

        //回测ID
        public string BackTestId { get;set; }
    }
}
