/*
 * Keeps the correlation analysis user config (templates plus a public indicator config) in one
 * lazily created shared instance. That instance is loaded from the default configuration provider
 * when it is first used. Each mutating method changes the config in memory, saves it through
 * SaveConfig, and raises its event only if the save succeeded. When the save fails, add, update,
 * rename and remove undo their change. Templates are matched by Name, case-sensitively.
 */
using System.Collections.Generic;
using QUABERIX.Common.Config;
using QUABERIX.Component.Quote.Common;
using QUABERIX.Core;

namespace QUABERIX.Component.Quote
{
    public class CorrelationTemplateManager
    {
        /// <summary>
        /// Lock object that guards creation of the singleton in Instance.
        /// </summary>
        private static readonly object SyncObject = new object();
        private static CorrelationTemplateManager _singleInstance;
        
        /// <summary>
        /// Replaced by the config the constructor loads, and replaced again by UpdateTemplate's
        /// reload when a save fails.
        /// </summary>
        private CorrelationUserConfig m_UserConfig = new CorrelationUserConfig();
        
        /// <summary>
        /// 添加模板委托
        /// </summary>
        public event CorrelationAnalyzeTemplateAddEventHandle OnTemplateAdded;
        
        /// <summary>
        /// 移除模板委托
        /// </summary>
        public event CorrelationAnalyzeTemplateRemoveEventHandle OnTemplateRemoved;
        
        /// <summary>
        /// 更新模板委托
        /// </summary>
        public event CorrelationAnalyzeTemplateUpdateEventHandle OnTemplateUpdated;
        
        /// <summary>
        /// 重命名模板委托
        /// </summary>
        public event CorrelationAnalyzeTemplateRenameEventHandle OnTemplateRenamed;
        
        /// <summary>
        /// 公共指标配置改变委托
        /// </summary>
        public event CorrelationAnalyzePulicConfigChangedEventHandle OnPublicConfigChanged;

        /// <summary>
        /// 单例实例
        /// </summary>
        public static CorrelationTemplateManager Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each building an
                // instance.
                if (_singleInstance == null)
                {
                    lock (SyncObject)
                    {
                        if (_singleInstance == null)
                            _singleInstance = new CorrelationTemplateManager();
                    }
                }
                return _singleInstance;
            }
        }
        
        /// <summary>
        /// 模板列表
        /// </summary>
        public List<CorrelationAnalyzeTemplate> Templates
        {
            // Returns the live list, so changes made through it are neither saved nor announced by
            // events. After UpdateTemplate reloads the config, it returns a different list.
            get { return m_UserConfig.Templates; }
        }

        /// <summary>
        /// 公共指标配置
        /// </summary>
        public CorrelationPublicConfig PublicConfig
        {
            get { return m_UserConfig.PublicConfig; }
        }
        
        /// <summary>
        /// If no config is stored under the key, the manager starts from an empty configuration
        /// instead of null.
        /// </summary>
        private CorrelationTemplateManager()
        {
            //加载用户配置信息
            m_UserConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<CorrelationUserConfig>("相关性分析配置") ?? new CorrelationUserConfig();
        }

        /// <summary>
        /// 模板发生变化调用configmanager存储
        /// </summary>
        private bool SaveConfig()
        {
            // Any exception is logged and turned into false, which the callers use to roll back.
            try
            {
                //存储到本地

                QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig("相关性分析配置",m_UserConfig);
                return true;
            }
            catch (System.Exception e)
            {
                QuoteLogger.Logger.LogException(e, "修改指标管理配置报错", HSUCF.Log.HSLogLevel.Error);
                return false;
            }
          
        }
        
        /// <summary>
        /// 增加分析模板
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool AddTemplate(CorrelationAnalyzeTemplate template)
        {
            // A null or empty name is rejected, and so is any name already present, before the
            // list is touched.
            if (string.IsNullOrEmpty(template.Name))
            {
                return false;
            }

            if (Templates.Exists(a => template.Name.Equals(a.Name)))
            {
                return false;
            }
            
            //添加
            m_UserConfig.Templates.Add(template);
            // The template was added before saving so that it is part of what gets stored; it is
            // removed again if the save fails.
            var flag = SaveConfig();
            if (flag)
                OnTemplateAdded?.Invoke(template);
            else
                m_UserConfig.Templates.Remove(template);
            return flag;
        }

        /// <summary>
        /// 修改模板
        /// </summary>
        /// <param name="template"></param>
        /// <returns></returns>
        public bool UpdateTemplate(CorrelationAnalyzeTemplate template)
        {
            // Matches by name, so the name itself cannot change here; RenameTemplate does that.
            // Returns false when no template has this name.
            var originTemplate = m_UserConfig.Templates.Find(x => x.Name == template.Name);
            if (originTemplate != null)
            {
                originTemplate.Period = template.Period;
                originTemplate.DateType = template.DateType;
                originTemplate.RowIndex = template.RowIndex;
                originTemplate.StartDate = template.StartDate;
                originTemplate.EndDate = template.EndDate;
                // The lists are copied so that later edits to the passed template's lists do not
                // change the stored one.
                originTemplate.RowVarieties =
                    new List<CorrelationVariety>(template.RowVarieties);
                originTemplate.ColumnVarieties =
                    new List<CorrelationVariety>(template.ColumnVarieties);
                var flag = SaveConfig();
                // On success the handler gets the caller's template object, not the stored one
                // that was updated. On failure the whole stored config is reloaded into
                // m_UserConfig, so any references taken earlier from Templates or PublicConfig no
                // longer match the manager's state.
                if (flag)
                    OnTemplateUpdated?.Invoke(template);
                else
                    m_UserConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<CorrelationUserConfig>("相关性分析配置") ?? new CorrelationUserConfig();
                return flag;
            }

            return false;
        }

        /// <summary>
        /// 重命名模板
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="oldName"></param>
        /// <returns></returns>
        public bool RenameTemplate(string newName, string oldName)
        {
            var originTemplate = m_UserConfig.Templates.Find(x => x.Name == oldName);
            var newNameTemplate = m_UserConfig.Templates.Find(x => x.Name == newName);
            // Fails when oldName is missing or newName is taken. Equal names find the same
            // template, so renaming a template to its current name also returns false.
            if (originTemplate != null && newNameTemplate == null)
            {
                var oldNameStr = originTemplate.Name;
                originTemplate.Name = newName;
                var flag = SaveConfig();
                if (flag)
                    OnTemplateRenamed?.Invoke(oldName, newName);
                else
                    originTemplate.Name = oldNameStr;

                return flag;
            }
            return false;
        }

        /// <summary>
        /// 移除模板
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool RemoveTemplate(string name)
        {
            // The index is kept so that a failed save can put the template back at its original
            // position.
            int index = m_UserConfig.Templates.FindIndex(x => x.Name == name);
            if (index >= 0)
            {
                var template = m_UserConfig.Templates[index];
                m_UserConfig.Templates.RemoveAt(index);
                var flag = SaveConfig();
                if (flag)
                    OnTemplateRemoved?.Invoke(template);
                else
                    m_UserConfig.Templates.Insert(index, template);
                return flag;
            }
            return false;
        }

        /// <summary>
        /// 更新公共指标配置
        /// </summary>
        public bool UpdatePublicConfig(CorrelationPublicConfig publicConfig)
        {
            // The new config is assigned before saving, and the event is raised only after a
            // successful save.
            m_UserConfig.PublicConfig = publicConfig;
            var flag = SaveConfig();
            if (flag)
                 OnPublicConfigChanged?.Invoke(publicConfig);
            return flag;
        }
    }
}
