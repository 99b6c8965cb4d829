using System.Collections.Generic;
using System.Linq;
using QUABERIX.Common.Models;

namespace QUABERIX.Adapter.Quote
{
    public partial class ConfigManager
    {
        /// <summary>
        /// 各Adapter(按Id)的服务器
        /// </summary>
        public Dictionary<string, List<ServerInfo>> ServerGroups => QuaberixServerInfos;

        /// <summary>
        /// 已加载的Adapter实例(按Id)
        /// </summary>
        public Dictionary<string, IQuoteBase> Adapters => Md520IntfaceDictionary;

        /// <summary>
        /// 并存的Adapter编号
        /// </summary>
        public List<string> AdapterConfigKeys => SwitchAdapters;

        /// <summary>
        /// 市场-行情库字典
        /// </summary>
        public Dictionary<string, IQuoteBase> SupportMarkets => _marketIQuoteBaseDictionary;

        /// <summary>
        /// 所有Adapter实例(按Id)
        /// </summary>
        public Dictionary<string, IQuoteBase> GetAllQuoteBases()
        {
            return Md520IntfaceDictionary;
        }

        /// <summary>
        /// 加载成功的Adapter实例
        /// </summary>
        public List<IQuoteBase> GetAvailableAdapters()
        {
            return Md520IntfaceDictionary.Values.Where(x => x != null).Distinct().ToList();
        }

        /// <summary>
        /// 按配置重建路由，已加载的Adapter实例不变
        /// </summary>
        public void Reload(AdapterConfig config)
        {
            Init(config);
        }
    }
}
