/*
 * Represents one node of a market shortcut-menu tree, with a market code, block code, block id,
 * display name and a list of child nodes of the same type. The constructor gives each node an
 * empty child list and the Block type, so callers change Type only for other kinds of node. Most
 * properties read and write plain backing fields. MenuItemAlpha and IsChecked instead go through
 * the ViewModelBase GetValue and SetValue calls, keyed by a lambda that names the property.
 */
using HSUCF.WPF.Core;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    public class MarketMenuItemKey : ViewModelBase
    {
        public MarketMenuItemKey()
        {
            this.MenuItemNode = new List<MarketMenuItemKey>();
            this.Type = MenuType.Block;
        }
        #region MenuItemKey - string
        private string _menuItemKey;
        /// <summary>
        /// 快捷菜单键值
        /// </summary>
        public string MenuItemMarketCode
        {
            get { return this._menuItemKey; }
            set { this._menuItemKey = value; }
        }
        #endregion

        #region MenuItemBlockCode - string
        private string _blockCode;
        /// <summary>
        /// 菜单项对应的板块代码
        /// </summary>
        public string MenuItemBlockCode
        {
            get { return _blockCode; }
            set { _blockCode = value; }
        }
        #endregion

        #region MenuItemBlockId - string
        private string _blockId;
        /// <summary>
        /// 菜单项对应的板块代码ID
        /// </summary>
        public string MenuItemBlockId
        {
            get { return _blockId; }
            set { _blockId = value; }
        }
        #endregion

        private bool _canBlockSort;
        public bool CanBlockSort
        {
            get { return this._canBlockSort; }
            set { this._canBlockSort = value; }
        }

        #region MenuItemName - String
        private string _menuItemName;
        /// <summary>
        /// 菜单项名称
        /// </summary>
        public string MenuItemName
        {
            get { return _menuItemName; }
            set { _menuItemName = value; }
        }
        #endregion

        # region MenuItemAlpha - string
        /// <summary>
        /// Unlike the neighbouring properties, this value is kept through the base class's GetValue
        /// and SetValue rather than in a field of this class.
        /// </summary>
        public string MenuItemAlpha
        {
            get { return GetValue<string>(() => MenuItemAlpha); }
            set { SetValue<string>(() => MenuItemAlpha, value); }
        }
        #endregion

        #region Type - MenuType
        private MenuType _type;
        /// <summary>
        /// 菜单项类型
        /// </summary>
        public MenuType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        #endregion

        public bool IsChecked
        {
            get { return GetValue<bool>(() => IsChecked); }
            set { SetValue<bool>(() => IsChecked, value); }
        }

        /// <summary>
        /// Nesting these lists builds the menu tree. The setter is public, so the list can be
        /// replaced or set to null after the constructor's empty list.
        /// </summary>
        public List<MarketMenuItemKey> MenuItemNode { get; set; }

    }
}
