/*
 * Bundles what one strategy run produces into one object: elapsed cost, log and profiler text,
 * detail rows, strategy info and the result message.
 */
using QUABERIX.Engine.BackTesting;
using System.Collections.Generic;

namespace QUABERIX.Component.BackTesting
{
    public class BuildResultMessage
    {
        public double CostTime { get; set; }

        public string LogResult { get; set; }

        public string ProfilerResult { get; set; }

        public List<StrategyDetailInfo> Details { get; set; }

        public StrategyInfo StrategyInfo { get; set; }

        public ResultMessage Message { get; set; }
    }
}
