/*
 * New-order view that switches off close-today support on _orderStandard after base construction.
 */
namespace Prironor.Plugin.Trade.View.Sopt
{
    /// <summary>
    /// OptNewInsert.xaml 的交互逻辑
    /// </summary>
    public class OptNewInsert : NewInsert
    {
        public OptNewInsert()
        {
            _orderStandard.SupportCloseToday = false;
        }
    }
}
