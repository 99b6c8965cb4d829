/*
 * Keeps per-group values for menu items in a two-level dictionary, keyed by group name and then by
 * MenuItemType, and mirrors it to the default configuration provider under "MenuManagerConfigs".
 * The constructor loads saved entries through InitConfig, which passes them through
 * AddOrUpdateMenuItemValue before setting the init flag, so loading does not write back. After
 * that, each AddOrUpdateMenuItemValue call rewrites the whole saved list through SaveConfig. Five
 * item types are stored under the fixed group "全局" whatever group the caller passes, in both the
 * add and the get path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace QUABERIX.Component.Quote
{
    public partial class MenuManager
    {
        /// <summary>
        /// Stays false until InitConfig finishes, and while it is false, changes are kept in memory
        /// only. If no configuration provider exists, InitConfig returns early and the flag never
        /// becomes true.
        /// </summary>
        private bool _isInitFlag = false;
        private Dictionary<string, Dictionary<MenuItemType, object>> _valueDict;
        /// <summary>
        /// Apart from the packed 个股指标菜单显示项 tuple, SaveConfig writes only item types in this list.
        /// </summary>
        private List<MenuItemType> _serializableMenuItemTypes;

        public MenuManager()
        {
            _valueDict = new Dictionary<string, Dictionary<MenuItemType, object>>();
            _serializableMenuItemTypes = new List<MenuItemType>() {
                MenuItemType.个股指标菜单显示项,MenuItemType.自定义指标菜单公式信息组,MenuItemType.我的自选股列表项
            };
            InitConfig();
        }

        public void InitConfig()
        {
            var configurationProvider = QUABERIX.Core.QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider();
            if (configurationProvider == null)
            {
                return;
            }
            var menuManagerConfigs = configurationProvider.GetConfig<List<MenuManagerConfig>>("MenuManagerConfigs");
            if (menuManagerConfigs != null)
            {
                foreach (var menuManagerConfig in menuManagerConfigs)
                {
                    if (menuManagerConfig.MenuItemType == MenuItemType.个股指标菜单显示项)
                    {
                        int v;
                        // The stored number packs two flags: v / 2 gives the first and v % 2 the
                        // second, so 3 becomes (true, true) and 2 becomes (true, false). Values
                        // that do not parse are skipped.
                        if (int.TryParse(menuManagerConfig.Value.ToString(), out v))
                        {
                            AddOrUpdateMenuItemValue(menuManagerConfig.TypeGroupName, menuManagerConfig.MenuItemType
                                , new Tuple<bool, bool>(Convert.ToBoolean(v / 2), Convert.ToBoolean(v % 2)));
                        }
                    }
                    else
                    {
                        AddOrUpdateMenuItemValue(menuManagerConfig.TypeGroupName, menuManagerConfig.MenuItemType, menuManagerConfig.Value);
                    }
                }
            }
            _isInitFlag = true;
        }

        public void SaveConfig()
        {
            var configurationProvider = QUABERIX.Core.QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider();
            if (configurationProvider == null)
            {
                return;
            }
            var menuManagerConfigs = new List<MenuManagerConfig>();
            foreach (var typeGroupName in _valueDict.Keys)
            {
                foreach (var menuItemType in _valueDict[typeGroupName].Keys)
                {
                    if (menuItemType == MenuItemType.个股指标菜单显示项)
                    {
                        // The tuple is packed back as Item1 * 2 + Item2, the inverse of the
                        // decoding in InitConfig; for example, (false, true) saves as 1. A value
                        // of any other type is left out.
                        var tuple = _valueDict[typeGroupName][menuItemType] as Tuple<bool, bool>;
                        if (tuple != null)
                        {
                            menuManagerConfigs.Add(new MenuManagerConfig(typeGroupName, menuItemType,
                                (Convert.ToInt32(tuple.Item1) * 2) + Convert.ToInt32(tuple.Item2)));
                        }
                    }
                    else
                    {
                        // Other item types are saved only if they are listed in
                        // _serializableMenuItemTypes and the runtime type of the value is marked
                        // serializable; anything else lives only in memory.
                        if (_serializableMenuItemTypes.Contains(menuItemType) && _valueDict[typeGroupName][menuItemType].GetType().IsSerializable)
                        {
                            menuManagerConfigs.Add(new MenuManagerConfig(typeGroupName, menuItemType, _valueDict[typeGroupName][menuItemType]));
                        }
                    }
                }
            }

            // The whole list replaces the stored one, so any entry not rebuilt above is gone from
            // the saved configuration.
            configurationProvider.SetConfig<List<MenuManagerConfig>>("MenuManagerConfigs", menuManagerConfigs);
        }

        public void AddOrUpdateMenuItemValue(string typeGroupName, MenuItemType menuItemType, object value)
        {
            switch (menuItemType)
            {
                case MenuItemType.当前分时图指标列表项:
                case MenuItemType.我的自选股列表项:
                case MenuItemType.历史分时图指标列表项:
                case MenuItemType.行情报价滚动显示项:
                case MenuItemType.行情图滚动显示项:
                    // Forcing the group name to "全局" makes these types share one value across all
                    // groups; GetMenuItemValue applies the same mapping so reads find it.
                    typeGroupName = "全局";
                    break;
                default: break;
            }

            Dictionary<MenuItemType, object> valueZD;
            if (_valueDict.TryGetValue(typeGroupName, out valueZD))
            {
                object obj;
                if (valueZD.TryGetValue(menuItemType, out obj))
                {
                    // Removing and then adding replaces the old value for this type in the group.
                    valueZD.Remove(menuItemType);
                    valueZD.Add(menuItemType, value);
                }
                else
                {
                    valueZD.Add(menuItemType, value);
                }
            }
            else
            {
                var valueZD2 = new Dictionary<MenuItemType, object>();
                valueZD2.Add(menuItemType, value);
                _valueDict.Add(typeGroupName, valueZD2);
            }

            // Skipped during InitConfig, so entries replayed from the saved configuration are not
            // saved back while loading.
            if (_isInitFlag)
            {
                SaveConfig();
            }
        }

        public object GetMenuItemValue(string typeGroupName, MenuItemType menuItemType)
        {
            // Mirrors the group remapping in AddOrUpdateMenuItemValue; without it, a read of these
            // types under a real group name would miss the value stored under "全局".
            switch (menuItemType)
            {
                case MenuItemType.当前分时图指标列表项:
                case MenuItemType.我的自选股列表项:
                case MenuItemType.历史分时图指标列表项:
                case MenuItemType.行情报价滚动显示项:
                case MenuItemType.行情图滚动显示项:
                    typeGroupName = "全局";
                    break;
                default: break;
            }

            Dictionary<MenuItemType, object> valueZD;
            // Returns null both when the group is unknown and when the group lacks this type, so
            // callers cannot tell an unset value from a stored null.
            if (_valueDict.TryGetValue(typeGroupName, out valueZD))
            {
                object obj;
                if (valueZD.TryGetValue(menuItemType, out obj))
                {
                    return obj;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
    }
}
