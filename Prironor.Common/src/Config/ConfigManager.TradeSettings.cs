using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Prironor.Common.Public;

namespace Prironor.Common.Config
{
    public partial class ConfigManager
    {
        private OptionIndexConfig m_optionIndexConfig;

        private RiskWarnningConfig m_riskWarnningCfg;

        private WithdrawTimerConfig m_withdrawTimerConfig;

        private WithdrawLimitConfig m_withdrawLimitConfig;

        /// <summary>
        /// 资金栏设置
        /// </summary>
        public FundConfig FundConfig { get; } = new FundConfig();

        /// <summary>
        /// 期权指标参数, read on first use and written back with the other settings on every Save.
        /// </summary>
        public OptionIndexConfig OptionIndexConfig
        {
            get
            {
                lock (m_lock)
                {
                    if (m_optionIndexConfig == null)
                    {
                        m_optionIndexConfig = new OptionIndexConfig();
                        m_optionIndexConfig.Load(GetAppConfigsFilePath("OptionIndexConfig"), "OptionIndex");
                        ConfigChangeNofity += o => m_optionIndexConfig.Save(GetAppConfigsFilePath("OptionIndexConfig"), "OptionIndex");
                    }
                    return m_optionIndexConfig;
                }
            }
        }

        /// <summary>
        /// 风险提醒设置, read on first use and written back with the other settings on every Save.
        /// </summary>
        public RiskWarnningConfig RiskWarnningCfg
        {
            get
            {
                lock (m_lock)
                {
                    if (m_riskWarnningCfg == null)
                    {
                        m_riskWarnningCfg = new RiskWarnningConfig();
                        m_riskWarnningCfg.Load(GetAppConfigsFilePath("RiskWarnningConfig"), "RiskWarnning");
                        ConfigChangeNofity += o => m_riskWarnningCfg.Save(GetAppConfigsFilePath("RiskWarnningConfig"), "RiskWarnning");
                    }
                    return m_riskWarnningCfg;
                }
            }
        }

        /// <summary>
        /// 定时撤单设置: the Item elements of the WithdrawTimerConfig file under AppConfigs.
        /// </summary>
        public WithdrawTimerConfig WithdrawTimerConfig
        {
            get
            {
                lock (m_lock)
                {
                    if (m_withdrawTimerConfig == null)
                    {
                        m_withdrawTimerConfig = new WithdrawTimerConfig { WithdrawTimerConfigInfos = LoadItems<WithdrawTimerConfigInfo>("WithdrawTimerConfig") };
                    }
                    return m_withdrawTimerConfig;
                }
            }
        }

        /// <summary>
        /// 撤单次数限制设置: the Item elements of the WithdrawLimitConfig file under AppConfigs.
        /// </summary>
        public WithdrawLimitConfig WithdrawLimitConfig
        {
            get
            {
                lock (m_lock)
                {
                    if (m_withdrawLimitConfig == null)
                    {
                        m_withdrawLimitConfig = new WithdrawLimitConfig { WithdrawLimitConfigInfos = LoadItems<WithdrawLimitConfigInfo>("WithdrawLimitConfig") };
                    }
                    return m_withdrawLimitConfig;
                }
            }
        }

        /// <summary>
        /// Whether a filter value stands for every exchange, product or contract ("ALL", "*" or 全部).
        /// </summary>
        public bool IsAllExsits(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }
            value = value.Trim();
            return string.Equals(value, GlobalConstants.COMMONCODETYPE, StringComparison.OrdinalIgnoreCase) || value == "*" || value == "全部";
        }

        /// <summary>
        /// One object per Item element, each attribute setting the property of its name.
        /// </summary>
        private List<T> LoadItems<T>(string name) where T : new()
        {
            var list = new List<T>();
            string file = GetAppConfigsFilePath(name);
            if (!File.Exists(file))
            {
                return list;
            }
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement node in doc.DocumentElement.SelectNodes("Item"))
            {
                var item = new T();
                foreach (XmlAttribute a in node.Attributes)
                {
                    PropertyInfo p = typeof(T).GetProperty(a.Name);
                    if (p != null && p.CanWrite)
                    {
                        p.SetValue(item, Convert.ChangeType(a.Value, p.PropertyType, CultureInfo.InvariantCulture), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
