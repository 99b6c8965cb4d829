using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Delta of a strategy and the settings of its hedge.
    /// </summary>
    public class GreekDataModel : ViewModelBase
    {
        /// <summary>
        /// Delta of the whole strategy, in option contracts (a stock share counts 0.0001).
        /// </summary>
        public string DeltaTotal
        {
            get { return GetValue(() => DeltaTotal); }
            set { SetValue(() => DeltaTotal, value); }
        }

        /// <summary>
        /// Hedge orders are traced (re-entered when not filled).
        /// </summary>
        public bool IsEnableTrace
        {
            get { return GetValue(() => IsEnableTrace); }
            set { SetValue(() => IsEnableTrace, value); }
        }

        public DeltaHedgePageModel CurrentPageModel
        {
            get { return GetValue(() => CurrentPageModel); }
            set { SetValue(() => CurrentPageModel, value); }
        }
    }

    /// <summary>
    /// The contract that hedges and the band the strategy delta may move in around HedgeGoal.
    /// </summary>
    public class DeltaHedgePageModel : ViewModelBase
    {
        public string OptionCode
        {
            get { return GetValue(() => OptionCode); }
            set { SetValue(() => OptionCode, value); }
        }

        /// <summary>
        /// Its underlying; equal to OptionCode when the stock itself hedges.
        /// </summary>
        public string CategoryCode
        {
            get { return GetValue(() => CategoryCode); }
            set { SetValue(() => CategoryCode, value); }
        }

        /// <summary>
        /// Delta of one contract.
        /// </summary>
        public string Delta
        {
            get { return GetValue(() => Delta); }
            set { SetValue(() => Delta, value); }
        }

        public double HedgeGoal
        {
            get { return GetValue(() => HedgeGoal); }
            set { SetValue(() => HedgeGoal, value); }
        }

        /// <summary>
        /// How far the delta may rise above the goal.
        /// </summary>
        public double ForwardTolerateBoundary
        {
            get { return GetValue(() => ForwardTolerateBoundary); }
            set { SetValue(() => ForwardTolerateBoundary, value); }
        }

        /// <summary>
        /// How far the delta may fall below the goal.
        /// </summary>
        public double ReverseTolerateBoundary
        {
            get { return GetValue(() => ReverseTolerateBoundary); }
            set { SetValue(() => ReverseTolerateBoundary, value); }
        }

        /// <summary>
        /// Price ticks (0.0001) the hedge order gives away.
        /// </summary>
        public string Tolerability
        {
            get { return GetValue(() => Tolerability); }
            set { SetValue(() => Tolerability, value); }
        }
    }
}
