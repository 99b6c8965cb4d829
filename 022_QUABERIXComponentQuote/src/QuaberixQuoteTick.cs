using System.Windows;
using System.Windows.Controls;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 分笔成交筛选确定事件
    /// </summary>
    internal delegate void QuaberixQuoteTickEventHandler(object sender, QuaberixQuoteTickEventArgs e);

    /// <summary>
    /// 分笔成交：在分笔列表上点选一笔时发出 TickSelected，带上该笔的时间和成交笔数
    /// </summary>
    public class QuaberixQuoteTick : QuaberixQuoteSimpleTick
    {
        public static readonly RoutedEvent TickSelectedEvent =
            EventManager.RegisterRoutedEvent(nameof(TickSelected), RoutingStrategy.Bubble, typeof(TickSelectEventHandler), typeof(QuaberixQuoteTick));

        /// <summary>
        /// 分笔选中事件
        /// </summary>
        public event TickSelectEventHandler TickSelected
        {
            add { AddHandler(TickSelectedEvent, value); }
            remove { RemoveHandler(TickSelectedEvent, value); }
        }

        private ListBox tickList;

        public QuaberixQuoteTick()
        {
            ComponentContentInitialized += (s, e) => HookTickList();
            Loaded += (s, e) => HookTickList();
        }

        private void HookTickList()
        {
            if (tickList != null)
            {
                return;
            }
            tickList = VisualTreeOper.FindFirstVisualChild<ListBox>(this, "PART_ItemsControl");
            if (tickList != null)
            {
                tickList.SelectionChanged += OnTickListSelectionChanged;
            }
        }

        private void OnTickListSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tick = tickList.SelectedItem as QuaberixQuoteTickVM;
            if (tick != null)
            {
                RaiseEvent(new TickSelectEventArgs(tick, TickSelectedEvent));
            }
        }
    }
}
