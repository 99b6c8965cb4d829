// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): exclusive check groups for menu items.
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    /// <summary>Checking a menu item unchecks the other items of its parent that share its group name.</summary>
    public static partial class MenuItemExtension
    {
        public static readonly DependencyProperty GroupNameProperty = DependencyProperty.RegisterAttached(
            "GroupName", typeof(string), typeof(MenuItemExtension), new PropertyMetadata(null, OnGroupNameChanged));

        public static void SetGroupName(this MenuItem element, string value) => element.SetValue(GroupNameProperty, value);

        public static string GetGroupName(MenuItem element) => (string)element.GetValue(GroupNameProperty);

        public static void ClearGroupName(MenuItem element) => element.ClearValue(GroupNameProperty);

        private static void OnGroupNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as MenuItem;
            if (item == null) return;
            item.Checked -= OnChecked;
            if (!string.IsNullOrEmpty(e.NewValue as string)) item.Checked += OnChecked;
        }

        private static void OnChecked(object sender, RoutedEventArgs e)
        {
            var item = (MenuItem)sender;
            string group = GetGroupName(item);
            var parent = ItemsControl.ItemsControlFromItemContainer(item) ?? item.Parent as ItemsControl;
            if (parent == null) return;
            foreach (MenuItem other in parent.Items.OfType<MenuItem>())
            {
                if (other != item && other.IsChecked && GetGroupName(other) == group) other.IsChecked = false;
            }
        }
    }
}
