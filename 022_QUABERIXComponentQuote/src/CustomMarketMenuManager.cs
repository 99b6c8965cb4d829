/*
 * Routes market menu operations through an ICustomMarketMenuProvoder. The manager holds one
 * provider and forwards each get, save and edit call to it unchanged. Without an explicit provider
 * it uses DefaultCustomMarketMenuProvoder. That provider reads and writes the menu list as a
 * List<MarketMenuItemKey> under the given key in the default configuration provider of
 * QuaberixContext.ConfigurationManager, and its edit step does nothing.
 */
using QUABERIX.Core;
using System.Collections.Generic;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 自定义市场菜单管理类
    /// </summary>
    public class CustomMarketMenuManager
    {
        private ICustomMarketMenuProvoder customMarketMenuProvoder;

        /// <summary>
        /// 默认构造
        /// </summary>
        public CustomMarketMenuManager()
        {
            customMarketMenuProvoder = new DefaultCustomMarketMenuProvoder();
        }

        /// <summary>
        /// 自定义供应者构造
        /// </summary>
        /// <param name="customMarketMenuProvoder">自定义供应者</param>
        public CustomMarketMenuManager(ICustomMarketMenuProvoder customMarketMenuProvoder)
        {
            // The provider is stored without a null check, so a null here only surfaces as an
            // exception on the first forwarded call.
            this.customMarketMenuProvoder = customMarketMenuProvoder;
        }

        /// <summary>
        /// 获取自定义市场菜单列表
        /// </summary>
        /// <param name="configKey">配置KEY</param>
        /// <returns></returns>
        public List<MarketMenuItemKey> GetCustomMarketMenus(string configKey)
        {
            return customMarketMenuProvoder.GetCustomMarketMenus(configKey);
        }

        /// <summary>
        /// 保存自定义市场菜单
        /// </summary>
        /// <param name="customMarketMenus">自定义市场菜单数据</param>
        /// <returns></returns>
        public bool SaveCustomMarketMenus(List<MarketMenuItemKey> customMarketMenus, string configKey)
        {
            return customMarketMenuProvoder.SaveCustomMarketMenus(customMarketMenus, configKey);
        }

        /// <summary>
        /// 编辑市场菜单
        /// </summary>
        /// <param name="customMarketMenus">自定义市场菜单数据</param>
        public bool EditCustomMarketMenus(ref List<MarketMenuItemKey> customMarketMenus)
        {
            // The list is passed by ref so a provider can hand back a replacement list; the return
            // value reports whether the edit succeeded.
            return customMarketMenuProvoder.EditCustomMarketMenus(ref customMarketMenus);
        }
    }

    /// <summary>
    /// 默认自定义市场菜单管理类
    /// </summary>
    public class DefaultCustomMarketMenuProvoder : ICustomMarketMenuProvoder
    {
        /// <summary>
        /// 编辑自定义市场菜单
        /// </summary>
        /// <param name="customMarketMenus">市场菜单数据</param>
        /// <returns>是否成功</returns>
        public bool EditCustomMarketMenus(ref List<MarketMenuItemKey> customMarketMenus)
        {
            // The default provider offers no editor: it leaves the caller's list untouched and
            // reports failure.
            return false;
        }

        /// <summary>
        /// 获取自定义市场菜单
        /// </summary>
        /// <param name="configKey">配置KEY</param>
        /// <returns></returns>
        public List<MarketMenuItemKey> GetCustomMarketMenus(string configKey)
        {
            // The list comes straight from the configuration provider under configKey; what an
            // unknown key yields is up to that provider.
            return QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<List<MarketMenuItemKey>>(configKey);  
        }

        /// <summary>
        /// 保存自定义市场菜单
        /// </summary>
        /// <param name="customMarketMenus">市场菜单数据</param>
        /// <param name="configKey">配置KEY</param>
        /// <returns>是否成功</returns>
        public bool SaveCustomMarketMenus(List<MarketMenuItemKey> customMarketMenus, string configKey)
        {
            QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig<List<MarketMenuItemKey>>(configKey, customMarketMenus);

            // Success is reported unconditionally once SetConfig returns, so a failed save shows
            // up only as an exception from SetConfig.
            return true;
        }
    }
}
