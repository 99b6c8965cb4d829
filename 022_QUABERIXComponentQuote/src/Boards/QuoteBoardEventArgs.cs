using System.Windows;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价表列排序事件参数
    /// </summary>
    public class QuaberixQuoteColumnSortEventArgs : RoutedEventArgs
    {
    }

    /// <summary>
    /// 报价表头修改事件参数
    /// </summary>
    public class QuaberixQuoteHeaderEditEventArgs : RoutedEventArgs
    {
    }
}
