/*
 * Holds the outcome of downloading one strategy: its id and name, a success flag, an error
 * message, a path and the download mode. Every property is a plain setter with no checks.
 */
using QUABERIX.Engine.BackTesting;

namespace QUABERIX.Component.BackTesting
{
    public class StrategyDownloadResult
    {

        private string strategyId = null;
        private string strategyName = null;

        /// <summary>
        /// Starts as false, so a result whose flag is never set reads as a failure.
        /// </summary>
        private bool success = false;
        private string errorMsg = null;
        private string path = null;

        /// <summary>
        /// Not initialised, so it holds the enum's default value until assigned.
        /// </summary>
        private DownloadStrategyMode strategyMode;

        public string StrategyId { get => strategyId; set => strategyId = value; }

        public string StrategyName { get => strategyName; set => strategyName = value; }

        public bool Success { get => success; set => success = value; }
        public string ErrorMsg { get => errorMsg; set => errorMsg = value; }

        public string Path { get => path; set => path = value; }

        public DownloadStrategyMode StrategyMode { get => strategyMode; set => strategyMode = value; }

    }
}
