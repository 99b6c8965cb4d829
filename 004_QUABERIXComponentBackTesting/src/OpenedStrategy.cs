using QUABERIX.Engine.BackTesting;

namespace QUABERIX.Component.BackTesting
{
    /// <summary>
    /// A tab of the strategy header panel.
    /// </summary>
    public class OpenedStrategy : ModelBase
    {
        private string _strategyName;
        public string StrategyName
        {
            get { return _strategyName; }
            set { SetProperty(ref _strategyName, value, nameof(StrategyName)); }
        }

        public string StrategyId { get; set; }

        public StrategyInfo StrategyInfo { get; set; }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value, nameof(Selected)); }
        }
    }
}
