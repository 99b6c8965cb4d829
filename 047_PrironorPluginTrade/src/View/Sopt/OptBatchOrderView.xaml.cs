/*
 * Batch order view that switches off close-today support on entrustkp after the base constructor
 * runs.
 */
namespace Prironor.Plugin.Trade.View.Sopt
{
    /// <summary>
    /// OptBatchOrderView.xaml 的交互逻辑
    /// </summary>
    public class OptBatchOrderView : UC.BatchOrderView
    {
        public OptBatchOrderView()
        {
            entrustkp.IsSupportCloseToday = false;
        }
    }
}
