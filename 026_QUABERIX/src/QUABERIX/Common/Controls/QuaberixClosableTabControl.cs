using System.Windows;
using System.Windows.Controls;

namespace QUABERIX.Common.Controls
{
    /// <summary>
    /// 标签可关闭的TabControl，其标签容器为QuaberixClosableTabItem
    /// </summary>
    public class QuaberixClosableTabControl : TabControl
    {
        static QuaberixClosableTabControl()
        {
            EventManager.RegisterClassHandler(typeof(QuaberixClosableTabControl), QuaberixClosableTabItem.CloseItemEvent, new RoutedEventHandler(OnCloseItem));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new QuaberixClosableTabItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TabItem;
        }

        /// <summary>
        /// A tab added through Items is removed here. With an ItemsSource the owner of the source
        /// removes the item. The event goes on bubbling either way.
        /// </summary>
        private static void OnCloseItem(object sender, RoutedEventArgs e)
        {
            var tabControl = sender as QuaberixClosableTabControl;
            var tabItem = e.OriginalSource as QuaberixClosableTabItem;
            if (tabControl == null || tabItem == null || tabControl.ItemsSource != null)
            {
                return;
            }
            var item = tabControl.ItemContainerGenerator.ItemFromContainer(tabItem);
            if (item == DependencyProperty.UnsetValue)
            {
                return;
            }
            tabControl.Items.Remove(item);
        }
    }
}
