/*
 * Holds one saved menu entry: a group name, a MenuItemType and its value, which MenuManager builds
 * in SaveConfig and reads back in InitConfig from the "MenuManagerConfigs" list. For 个股指标菜单显示项 the
 * value is the packed integer of two flags; for other types it is the stored object itself.
 */
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public class MenuManagerConfig
    {
        private string _typeGroupName;
        private MenuItemType _menuItemType;
        private object _value;

        /// <summary>
        /// Leaves the group name and the value null until the properties are set.
        /// </summary>
        public MenuManagerConfig()
        {

        }

        public MenuManagerConfig(string typeGroupName, MenuItemType menuItemType, object value)
        {
            this.TypeGroupName = typeGroupName;
            this.MenuItemType = menuItemType;
            this.Value = value;
        }

        public string TypeGroupName
        {
            get { return _typeGroupName; }
            set { _typeGroupName = value; }
        }

        public MenuItemType MenuItemType
        {
            get { return _menuItemType; }
            set { _menuItemType = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
