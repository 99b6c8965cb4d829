/*
 * Holds backtest risk and return metrics that Json.NET fills from snake_case keys. GetMessage
 * copies some of them into a DetailMessage for whatever consumes IMessageProvider results.
 */
using Newtonsoft.Json;

namespace QUABERIX.Engine.BackTesting.IQEngine
{
    public class RiskCalculationModel : IMessageProvider
    {
        [JsonProperty("annual_return")]
        public double AnnualReturn { get; set; }
        [JsonProperty("info_ratio")]

        public double InfoRatio { get; set; }
        [JsonProperty("total_return")]

        public double TotalReturn { get; set; }

        [JsonProperty("benchmark_volatility")]
        public double BenchmarkVolatility { get; set; }

        [JsonProperty("sharp")]
        public double Sharp { get; set; }
        [JsonProperty("daily_win_ratio")]

        public double DailyWinRatio { get; set; }
        [JsonProperty("max_drawdown")]

        public double MaxDrawdown { get; set; }

        [JsonProperty("alpha")]

        public double Alpha { get; set; }

        [JsonProperty("algorithm_volatility ")]
        public double AlgorithmVolatility { get; set; }

        [JsonProperty("beat")]
        public double Beta { get; set; }

        [JsonProperty("benchmark_annual_return ")]
        public double BenchmarkAnnualReturn { get; set; }

        [JsonProperty("sortino")]

        public double Sortino { get; set; }

        /// <summary>
        /// Nine of the twelve metrics are copied. InfoRatio, BenchmarkVolatility and
        /// AlgorithmVolatility are read from JSON but are not passed on in the message.
        /// </summary>
        public IMessage GetMessage()
        {
            var positionDetailMessage = new DetailMessage();
            positionDetailMessage.Detail = new StrategyDetailInfo();//收益 基准收益 alpha beta 夏普 sortino 最大回撤 日胜率  算法收益
            // The annual return fills AlgorithmPeriodReturn, and the benchmark annual return fills
            // BenchmarkPeriodReturn, so the period fields receive annualized values.
            positionDetailMessage.Detail.AlgorithmPeriodReturn = AnnualReturn;
            positionDetailMessage.Detail.BenchmarkPeriodReturn = BenchmarkAnnualReturn;
            positionDetailMessage.Detail.Alpha = Alpha;
            positionDetailMessage.Detail.Beta = Beta;
            positionDetailMessage.Detail.Sharpe = Sharp;
            positionDetailMessage.Detail.Sortino = Sortino;
            positionDetailMessage.Detail.MaxDrawdown = MaxDrawdown;
            positionDetailMessage.Detail.WinRate = DailyWinRatio;
            // TotalReturn goes to Returns, which keeps the cumulative figure separate from the
            // annualized one above.
            positionDetailMessage.Detail.Returns = TotalReturn;
            return positionDetailMessage;
        }
    }
}
