using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public partial class MenuManager
    {
        private readonly Dictionary<string, Dictionary<MenuItemType, MenuItem>> _menuItemDict = new Dictionary<string, Dictionary<MenuItemType, MenuItem>>();

        /// <summary>
        /// Keeps a chart's context menu item under its menu group and type (a later registration
        /// replaces it); the items of subMenu become its sub items.
        /// </summary>
        public void RegisterMenuItem(string typeGroupName, MenuItemType menuItemType, string header, MenuItem menuItem, ContextMenu subMenu = null)
        {
            if (menuItem == null)
            {
                return;
            }
            if (header != null)
            {
                menuItem.Header = header;
            }
            if (subMenu != null)
            {
                foreach (var item in subMenu.Items.Cast<object>().ToList())
                {
                    subMenu.Items.Remove(item);
                    menuItem.Items.Add(item);
                }
            }
            if (!_menuItemDict.TryGetValue(typeGroupName ?? string.Empty, out var items))
            {
                items = new Dictionary<MenuItemType, MenuItem>();
                _menuItemDict[typeGroupName ?? string.Empty] = items;
            }
            items[menuItemType] = menuItem;
        }

        /// <summary>
        /// Stores one menu item value (see AddOrUpdateMenuItemValue).
        /// </summary>
        public void SaveMenuItemValue(MenuItemInfo menuItemInfo)
        {
            if (menuItemInfo != null)
            {
                AddOrUpdateMenuItemValue(menuItemInfo.MenuGroupName, menuItemInfo.MenuItemName, menuItemInfo.MenuItemValue);
            }
        }
    }

    /// <summary>
    /// A chart menu item value of one menu group.
    /// </summary>
    public class MenuItemInfo
    {
        public string MenuGroupName { get; set; }

        public MenuItemType MenuItemName { get; set; }

        public object MenuItemValue { get; set; }
    }
}
