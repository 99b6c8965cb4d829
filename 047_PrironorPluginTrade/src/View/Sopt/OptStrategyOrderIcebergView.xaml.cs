namespace Prironor.Plugin.Trade.View.Sopt
{
    /// <summary>
    /// OptStrategyOrderIcebergView.xaml 的交互逻辑
    /// </summary>
    public class OptStrategyOrderIcebergView : UC.StrategyOrderIcebergView
    {
        public OptStrategyOrderIcebergView()
        {
            entrustkp.IsSupportCloseToday = false;
        }
    }
}
