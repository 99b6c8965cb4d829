// Stands in for the HSUCF host framework (HSUCF.WPF.Controls): the host's main menu strip.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public partial class HsMenuItem
    {
        public string MenuID { get; set; }

        public object Header { get; set; }

        /// <summary>true while the menu's page sits in its own window.</summary>
        public bool IsFloated { get; set; }

        /// <summary>The menu strip that owns the item.</summary>
        public HsMenuControl MenuControl { get; set; }

        public override string ToString() => Header?.ToString() ?? MenuID;
    }

    /// <summary>Strip of main menus; one of them is the active (selected) menu.</summary>
    public partial class HsMenuControl : ListBox
    {
        public static readonly RoutedEvent MenuActivedEvent = EventManager.RegisterRoutedEvent(
            nameof(MenuActived), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(HsMenuControl));

        public HsMenuControl()
        {
            DisplayMemberPath = nameof(HsMenuItem.Header);
            ItemsSource = InMainMenuItemsSource;
            InMainMenuItemsSource.CollectionChanged += (s, e) =>
            {
                foreach (HsMenuItem item in e.NewItems?.OfType<HsMenuItem>() ?? Enumerable.Empty<HsMenuItem>()) item.MenuControl = this;
            };
        }

        /// <summary>Menus shown in the main strip.</summary>
        public ObservableCollection<HsMenuItem> InMainMenuItemsSource { get; } = new ObservableCollection<HsMenuItem>();

        public HsMenuItem SelectedMenu { get; private set; }

        public event RoutedEventHandler MenuActived
        {
            add { AddHandler(MenuActivedEvent, value); }
            remove { RemoveHandler(MenuActivedEvent, value); }
        }

        /// <summary>Makes the menu with this id the active one.</summary>
        public void ActiveMenu(string menuId)
        {
            HsMenuItem item = InMainMenuItemsSource.FirstOrDefault(m => m.MenuID == menuId);
            if (item == null) return;
            SelectedMenu = item;
            SelectedItem = item;
            RaiseEvent(new RoutedEventArgs(MenuActivedEvent, this));
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (SelectedItem is HsMenuItem item && item != SelectedMenu) ActiveMenu(item.MenuID);
        }
    }
}
