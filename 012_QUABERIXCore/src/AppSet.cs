/*
 * Loads settings from the running application's configuration file into static properties, and
 * looks up single settings by key. Init walks the appSettings element once and copies three known
 * keys into ModuleDir, MarketAdapterUrl and EncyDemoDll. GetConfig ignores those properties and
 * reloads and searches the file on every call. Both read an add element's key and value by
 * position, so the key must be its first attribute and the value its second.
 */
using System;
using System.Xml;
using System.Runtime.CompilerServices;

namespace QUABERIX.Core
{
    /// <summary>
    /// 应用程序设置类
    /// </summary>
    public static class AppSet
    {
        //主模块标识
        public const string MARKET_MODULE_ID = "QUABERIX.Market.UcMarketMain";
        //私行主模块标识
        public const string INDIVIDUAL_MODULE_ID = "QUABERIX.Market.UcIndividualMain";
        //交易主模块标识
        public const string TRADE_MODULE_ID = "QUABERIX.Trade.UcTradeMain";

        /// <summary>
        /// Only Init assigns this and the two properties below, so they read null before Init runs,
        /// or when their key is absent.
        /// </summary>
        public static string ModuleDir
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public static string MarketAdapterUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public static string EncyDemoDll
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init()
        {
                       
            try
            {
                var root = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                root.XmlResolver = null;
                root.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile); //xml的路径
                // Direct children of the root that are not elements, such as comments, are
                // skipped by the name check.
                foreach (XmlNode xmlElemMenus in root.DocumentElement)
                {
                    if (xmlElemMenus.Name.Equals("appSettings"))//我们需要的是appSettings 主干
                    {
                        foreach (XmlNode xnd in xmlElemMenus.ChildNodes)
                        {
                            if (xnd.Name.Equals("add"))//找到add节点
                            {
                                // For <add key="ModuleDir" value="Modules"/>, index 0 gives
                                // "ModuleDir" and index 1 gives "Modules". If a key appears twice,
                                // the later add overwrites the earlier value.
                                switch (xnd.Attributes[0].Value)
                                {
                                    case ("ModuleDir"):
                                        {
                                            ModuleDir = xnd.Attributes[1].Value;
                                        } break;
                                    case ("MarketAdapterUrl"):
                                        {
                                            MarketAdapterUrl = xnd.Attributes[1].Value;
                                        } break;
                                    case ("EncyDemoDll"):
                                        {
                                            EncyDemoDll = xnd.Attributes[1].Value;
                                        }break;
                                    default:
                                        break;
                                }                                                          
                            }
                        }
                    }
                }
            }
            catch 
            {
                // A missing or malformed file, or an add element with fewer than two attributes,
                // reaches the caller as an exception.
                throw;
            }
        }
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetConfig(string key)
        {
            try
            {
                var root = new XmlDocument();
                root.XmlResolver = null;
                root.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile); //xml的路径
                foreach (XmlNode xmlElemMenus in root.DocumentElement)
                {
                    if (xmlElemMenus.Name.Equals("appSettings"))//我们需要的是appSettings 主干
                    {
                        foreach (XmlNode xnd in xmlElemMenus.ChildNodes)
                        {
                            if (xnd.Name.Equals("add"))//找到add节点
                            {
                                // The comparison is exact and case-sensitive, and the first match
                                // in document order wins, whereas in Init the last one does.
                                if (xnd.Attributes[0].Value == key)
                                {
                                    return xnd.Attributes[1].Value;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any failure returns the same empty string as a missing key or an empty value, so
                // the result cannot tell these cases apart.
                return string.Empty;
            }
            return string.Empty;
        }
    }
}
