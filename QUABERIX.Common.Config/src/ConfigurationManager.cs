using System;
using System.Collections.Generic;
using QUABERIX.Common.Config.Interface;

namespace QUABERIX.Common.Config
{
    /// <summary>
    /// 配置管理器：每个配置类型对应一个配置提供者
    /// </summary>
    public class ConfigurationManager
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, IConfigurationProvider> _providers = new Dictionary<Type, IConfigurationProvider>();
        private Type _defaultType;

        /// <summary>
        /// 注册配置提供者；isDefault为真时该提供者作为默认配置提供者
        /// </summary>
        public void RegisterConfigurationProvider<T>(IConfigurationProvider provider, bool isDefault = false) where T : AbstractConfigurationType
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            provider.Initialize();
            lock (_lock)
            {
                _providers[typeof(T)] = provider;
                if (isDefault)
                {
                    _defaultType = typeof(T);
                }
            }
        }

        /// <summary>
        /// 获取配置提供者，未注册时返回null
        /// </summary>
        public IConfigurationProvider GetConfigurationProvider<T>() where T : AbstractConfigurationType
        {
            return GetConfigurationProvider(typeof(T));
        }

        /// <summary>
        /// 获取默认配置提供者，未注册时返回null
        /// </summary>
        public IConfigurationProvider GetDefaultConfigurationProvider()
        {
            return _defaultType == null ? null : GetConfigurationProvider(_defaultType);
        }

        private IConfigurationProvider GetConfigurationProvider(Type type)
        {
            lock (_lock)
            {
                IConfigurationProvider provider;
                return _providers.TryGetValue(type, out provider) ? provider : null;
            }
        }
    }
}
