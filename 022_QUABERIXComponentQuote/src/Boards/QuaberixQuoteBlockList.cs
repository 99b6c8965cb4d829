using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.Log;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 报价板左侧的板块（市场）列表：按菜单编号载入菜单项，选中一项即发出 MenuItemSelected
    /// </summary>
    [TemplatePart(Name = "PART_ListBox", Type = typeof(ListBox))]
    public class QuaberixQuoteBlockList : ComponentBase, IDisposable
    {
        /// <summary>
        /// 菜单配置（MarketMenusList 列表）的键
        /// </summary>
        public const string MenusConfigKey = "MarketMenus.xml";

        private ListBox _listBox;
        private bool _selecting;

        public static readonly RoutedEvent MenuItemSelectedEvent =
            EventManager.RegisterRoutedEvent("MenuItemSelected", RoutingStrategy.Bubble, typeof(MenuItemSelectedEventHandler), typeof(QuaberixQuoteBlockList));

        static QuaberixQuoteBlockList()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(QuaberixQuoteBlockList), new FrameworkPropertyMetadata(typeof(QuaberixQuoteBlockList)));
        }

        public QuaberixQuoteBlockList()
        {
            MenuItems = new ObservableCollection<MarketMenuItemKey>();
        }

        /// <summary>
        /// 板块菜单项选中
        /// </summary>
        [Description("板块菜单项选中事件")]
        public event MenuItemSelectedEventHandler MenuItemSelected
        {
            add { AddHandler(MenuItemSelectedEvent, value); }
            remove { RemoveHandler(MenuItemSelectedEvent, value); }
        }

        /// <summary>
        /// 当前菜单项
        /// </summary>
        public ObservableCollection<MarketMenuItemKey> MenuItems { get; }

        /// <summary>
        /// 选中的菜单项
        /// </summary>
        public MarketMenuItemKey SelectedMenuItem { get; private set; }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_listBox != null)
            {
                _listBox.SelectionChanged -= ListBox_SelectionChanged;
            }
            _listBox = GetTemplateChild("PART_ListBox") as ListBox;
            if (_listBox != null)
            {
                _listBox.ItemsSource = MenuItems;
                _listBox.DisplayMemberPath = nameof(MarketMenuItemKey.MenuItemName);
                _listBox.SelectedItem = SelectedMenuItem;
                _listBox.SelectionChanged += ListBox_SelectionChanged;
            }
        }

        /// <summary>
        /// 载入一个菜单（配置中编号或父项为 menuId 的菜单项；没有配置时取行情源中该市场的板块）并选中第一项
        /// </summary>
        public void InitAllItemsSource(string menuId)
        {
            MenuItems.Clear();
            foreach (var item in LoadMenuItems(menuId))
            {
                MenuItems.Add(item);
            }
            Select(MenuItems.FirstOrDefault());
        }

        /// <summary>
        /// 选中市场代码为 marketCode 的菜单项（给出名称时名称也须相同）
        /// </summary>
        public void SelecteMarketByBlock(string marketCode, string subItemName)
        {
            var item = MenuItems.FirstOrDefault(m => m.MenuItemMarketCode == marketCode && (string.IsNullOrEmpty(subItemName) || m.MenuItemName == subItemName))
                ?? MenuItems.FirstOrDefault(m => m.MenuItemMarketCode == marketCode);
            if (item != null)
            {
                Select(item);
            }
        }

        /// <summary>
        /// 按名称选中菜单项：先找子项名称，再找父项名称
        /// </summary>
        public void SelectMarketByName(string parentName, string subName)
        {
            var item = MenuItems.FirstOrDefault(m => m.MenuItemName == subName)
                ?? MenuItems.FirstOrDefault(m => m.MenuItemName == parentName);
            if (item != null)
            {
                Select(item);
            }
        }

        private void Select(MarketMenuItemKey item)
        {
            SelectedMenuItem = item;
            if (_listBox != null)
            {
                _selecting = true;
                _listBox.SelectedItem = item;
                _selecting = false;
            }
            foreach (var menu in MenuItems)
            {
                menu.IsChecked = menu == item;
            }
            if (item != null)
            {
                RaiseEvent(new MenuItemSelectedEventArgs(item, MenuItemSelectedEvent));
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_selecting) return;
            var item = _listBox.SelectedItem as MarketMenuItemKey;
            if (item != null && item != SelectedMenuItem)
            {
                Select(item);
            }
        }

        private static List<MarketMenuItemKey> LoadMenuItems(string menuId)
        {
            var result = new List<MarketMenuItemKey>();
            try
            {
                var menus = QuaberixContext.ConfigurationManager.GetConfigurationProvider<ComponentConfigurationType>()?
                    .GetConfig<List<MarketMenusList>>(MenusConfigKey, null);
                var items = menus?.FirstOrDefault(m => m.ID == menuId)?.MenuList
                    ?? menus?.SelectMany(m => m.MenuList ?? new List<MarketMenuItem>()).Where(i => i.ParentName == menuId).ToList();
                if (items != null && items.Count > 0)
                {
                    result.AddRange(items.Select(i => new MarketMenuItemKey
                    {
                        MenuItemName = i.Name,
                        MenuItemMarketCode = i.MarketCode,
                        MenuItemBlockCode = i.BlockCode,
                        MenuItemBlockId = i.BlockId,
                        Type = i.DataSourceType == DataSourceType.ComponentData ? MenuType.ComponentData : MenuType.Block
                    }));
                    return result;
                }
                var blocks = QuaberixContext.QuoteAdapter.GetMarketList(menuId);
                if (blocks != null)
                {
                    result.AddRange(blocks.Select(b => new MarketMenuItemKey
                    {
                        MenuItemName = b.Name,
                        MenuItemMarketCode = b.MarketCode,
                        MenuItemBlockCode = b.BlockCode,
                        Type = MenuType.Block
                    }));
                }
            }
            catch (Exception ex)
            {
                QuoteLogger.Logger.LogException(ex, "板块列表载入菜单失败", HSLogLevel.Error);
            }
            return result;
        }

        public void Dispose()
        {
            if (_listBox != null)
            {
                _listBox.SelectionChanged -= ListBox_SelectionChanged;
            }
            MenuItems.Clear();
        }
    }
}
