using QUABERIX.Common.Config.Interface;

namespace QUABERIX.Core
{
    public static class ConfigurationProviderExtension
    {
        /// <summary>
        /// 读取配置，未配置时返回defaultValue
        /// </summary>
        public static T GetConfig<T>(this IConfigurationProvider provider, string key, T defaultValue)
        {
            return provider.IsConfigExist(key) ? provider.GetConfig<T>(key) : defaultValue;
        }
    }
}
