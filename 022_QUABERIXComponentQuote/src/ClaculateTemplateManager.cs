/*
 * Keeps the user's arbitrage calculation templates, the spread analysis template and the shared
 * arbitrage settings in one SpreadsCalculateConfig object. The object is read from the default
 * configuration provider and written back to it. LoadData fills the object and must run before any
 * mutating method, since those dereference it without a null check. Each add, update, rename and
 * delete first changes the in-memory list and then saves the whole config through
 * UpdateCalculateConfig. The matching event fires only when the save succeeds. On failure, the
 * in-memory change is undone so the list stays as it was before the call.
 */
using HSUCF.Log;
using QUABERIX.Core;
using QUABERIX.Common.Config;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using QUABERIX.Common.Models;
using QUABERIX.Component.Quote.Common;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// Callers should call LoadData once before using the other members. Until then the properties
    /// return null and the mutating methods throw on the null config.
    /// </summary>
    public class ClaculateTemplateManager
    {

        /// <summary>
        /// 计算模板数量
        /// </summary>
        private int MaxCount = 20;

        #region 套利模板配置


        /// <summary>
        /// 套利模板配置
        /// </summary>
        private SpreadsCalculateConfig m_spreadsCalculateConfig;

        /// <summary>
        /// 添加计算模板事件句柄
        /// </summary>
        public event ClaculateTemplateAddEventHandle OnClaculateTemplateAdded;

        /// <summary>
        /// 移除计算模板事件句柄
        /// </summary>
        public event ClaculateTemplateRemoveEventHandle OnClaculateTemplateRemoved;

        /// <summary>
        /// 更新计算模板事件句柄 [完全覆盖某一个计算模板]
        /// </summary>
        public event ClaculateTemplateUpdateEventHandle OnClaculateTemplateUpdated;

        /// <summary>
        /// 更名计算模板事件句柄
        /// </summary>
        public event ClaculateTemplateRenameEventHandle OnClaculateTemplateRenamed;

        /// <summary>
        /// 添加套利模板
        /// </summary>
        /// <param name="name">套利名称</param>
        /// <param name="spreadsCalculate">套利相关配置</param>
        public bool AddCalculateTemplate(string name, SpreadsCalculateModel spreadsCalculate)
        {
            //首先查找是否重名
            SpreadsCalculateTemplate spreadsCalculateTemplate = m_spreadsCalculateConfig.Templates.Find(x => x.Name == name);

            //如果找到了相同名称的则返回
            if (null != spreadsCalculateTemplate)
            {
                // A duplicate name is rejected before anything is saved or raised. Name matching
                // uses string ==, which is exact and case-sensitive.
                return false;
            }

            //构建
            spreadsCalculateTemplate = new SpreadsCalculateTemplate()
            {
                Name = name,
                SpreadsCalculateModel = spreadsCalculate
            };

            //添加
            m_spreadsCalculateConfig.Templates.Add(spreadsCalculateTemplate);

            //更新
            bool isUpdated = UpdateCalculateConfig();

            //是否成功
            if (isUpdated)
            {
                //添加套利模板事件
                OnClaculateTemplateAdded?.Invoke(spreadsCalculateTemplate);
            }
            else
            {
                //更新失败则移除
                m_spreadsCalculateConfig.Templates.Remove(spreadsCalculateTemplate);
            }

            // When the save fails, the new template has already been removed again, so callers see
            // false and an unchanged list.
            return isUpdated;
        }

        /// <summary>
        /// 更新套利模板
        /// </summary>
        /// <param name="name">套利名称</param>
        /// <param name="spreadsCalculate">套利相关配置</param>
        public bool UpdateCalculateTemplate(string name, SpreadsCalculateModel spreadsCalculate)
        {
            //按名称查找模板
            SpreadsCalculateTemplate spreadsCalculateTemplate = m_spreadsCalculateConfig.Templates.Find(x => x.Name == name);


            //如果找到了相同名称的模板则更新
            if (null != spreadsCalculateTemplate)
            {
                //备份原来的配置
                SpreadsCalculateModel backup = spreadsCalculateTemplate.SpreadsCalculateModel;

                //赋值
                spreadsCalculateTemplate.SpreadsCalculateModel = spreadsCalculate;

                //更新
                bool isUpdated = UpdateCalculateConfig();

                //是否成功
                if (isUpdated)
                {
                    //更新套利模板事件
                    OnClaculateTemplateUpdated?.Invoke(spreadsCalculateTemplate);
                }
                else
                {
                    //还原
                    spreadsCalculateTemplate.SpreadsCalculateModel = backup;
                }

                // When the save fails, the backup puts the old model back on the same template
                // object. Subscribers never see the rejected model.
                return isUpdated;
            }

            // An unknown name changes nothing and raises no event.
            return false;
        }

        /// <summary>
        /// 套利模板更名
        /// </summary>
        /// <param name="newName">新名称</param>
        /// <param name="oldName">当前名称</param>
        public bool RenameCalculateTemplate(string newName, string oldName)
        {
            SpreadsCalculateTemplate spreadsCalculateTemplate = m_spreadsCalculateConfig.Templates.Find(x => x.Name == oldName);

            // This second lookup blocks renaming onto a name that is already taken. For example,
            // renaming "A" to "A" finds the same template in both lookups, so the method returns
            // false.
            SpreadsCalculateTemplate spreadsCalculateTemplateFind = m_spreadsCalculateConfig.Templates.Find(x => x.Name == newName);

            if (null != spreadsCalculateTemplate && null == spreadsCalculateTemplateFind)
            {
                // The name is kept so it can be restored if the save below fails.
                string name = spreadsCalculateTemplate.Name;
                spreadsCalculateTemplate.Name = newName;
                bool isUpdated = UpdateCalculateConfig();

                if (isUpdated)
                {
                    // Subscribers receive both names because the template itself now carries only
                    // the new one.
                    OnClaculateTemplateRenamed?.Invoke(oldName, newName);
                }
                else
                {
                    spreadsCalculateTemplate.Name = name;
                }
                return isUpdated;

            }

            return false;
        }

        /// <summary>
        /// 删除模板
        /// </summary>
        /// <param name="name">模板名称</param>
        /// <returns></returns>
        public bool DeleteCalculateTemplate(string name)
        {
            // The index is taken, rather than just the object, so a failed save can reinsert the
            // template at its original position and keep the list order.
            int index = m_spreadsCalculateConfig.Templates.FindIndex(x => x.Name == name);
            if (-1 != index)
            {

                SpreadsCalculateTemplate spreadsCalculateTemplate = m_spreadsCalculateConfig.Templates[index];

                m_spreadsCalculateConfig.Templates.RemoveAt(index);

                bool isUpdated = UpdateCalculateConfig();
                if (isUpdated)
                {
                    OnClaculateTemplateRemoved?.Invoke(spreadsCalculateTemplate);
                }
                else
                {
                    // This puts the template back where it was after the save failed, for example
                    // at index 2 of 5, and no removal event fires.
                    m_spreadsCalculateConfig.Templates.Insert(index, spreadsCalculateTemplate);
                }

                return isUpdated;
            }
            return false;
        }

        /// <summary>
        /// 设置价差分析模板配置
        /// </summary>
        /// <param name="spreadsCalculate">配置信息</param>
        /// <returns></returns>
        public bool SetSpreadsCalculateTemplate(SpreadsCalculateModel spreadsCalculate)
        {
            // The spread template is created on demand with a default display name from the string
            // table, because a config built in the generic-exception path of LoadData has none.
            if (m_spreadsCalculateConfig.SpreadsTemplate == null)
            {
                m_spreadsCalculateConfig.SpreadsTemplate = new SpreadsCalculateTemplate()
                {
                    Name = StringDictionary.Local_App_4
                };
            }

            m_spreadsCalculateConfig.SpreadsTemplate.SpreadsCalculateModel = spreadsCalculate;

            // The new model stays on SpreadsTemplate whatever this returns, since no backup is
            // taken here.
            return UpdateCalculateConfig();
        }

        /// <summary>
        /// 设置套利公共配置
        /// </summary>
        /// <param name="arbitragePublicConfig">配置信息</param>
        /// <returns></returns>
        public bool SetArbitragePublicConfig(ArbitragePublicConfig arbitragePublicConfig)
        {
            // Like the spread template setter, this assigns first and then saves. A false result
            // does not undo the assignment.
            m_spreadsCalculateConfig.ArbitragePublicConfig = arbitragePublicConfig;

            return UpdateCalculateConfig();
        }

        /// <summary>
        /// 套利模板配置
        /// </summary>
        public void LoadData()
        {
            // Loading ends with a usable config in every path. It comes from storage, from a new
            // config seeded with the system spread template, or from an empty new config after an
            // unexpected error.
            try
            {

                //加载套利相关的配置
                m_spreadsCalculateConfig = QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().GetConfig<SpreadsCalculateConfig>(StringDictionary.Local_App_5);

                //为空则新建配置
                if (null == m_spreadsCalculateConfig)
                {
                    // The provider returned nothing for the key, so defaults come from the system
                    // analysis config.
                    m_spreadsCalculateConfig = new SpreadsCalculateConfig();
                    m_spreadsCalculateConfig.SpreadsTemplate = ComponentFieldsConfigOper.Instance.AnalyzeSystemConfig.SpreadsAnalysisTemplate;
                }
            }
            catch (FileNotFoundException)
            {
                //套利模板配置
                m_spreadsCalculateConfig = new SpreadsCalculateConfig();
                // A missing file is treated the same as an absent entry: the config starts with
                // the system spread template.
                m_spreadsCalculateConfig.SpreadsTemplate = ComponentFieldsConfigOper.Instance.AnalyzeSystemConfig.SpreadsAnalysisTemplate;

            }
            catch (System.Exception e)
            {

                //套利模板配置
                m_spreadsCalculateConfig = new SpreadsCalculateConfig();
                // Any other error is logged, and the new config is left without a spread template.
                // SetSpreadsCalculateTemplate will then create one when first called.
                QuoteLogger.Logger.LogException(e, StringDictionary.Local_App_6);
            }
            finally
            {
                //固化了套利analyze不需要再判断是否存在系统模板了
                MaxCount -= ComponentFieldsConfigOper.Instance.AnalyzeSystemConfig.ArbitrageAnalyzeTemplates.Count;
            }
        }

        /// <summary>
        /// 更新配置
        /// </summary>
        /// <returns></returns>
        private bool UpdateCalculateConfig() 
        {
            try
            {
                // The whole config object is written under the same key LoadData reads, so every
                // mutation saves all templates and settings together.
                QuaberixContext.ConfigurationManager.GetDefaultConfigurationProvider().SetConfig<SpreadsCalculateConfig>(StringDictionary.Local_App_5, m_spreadsCalculateConfig);

                return true;
            }
            catch (System.Exception e)
            {
                QuoteLogger.Logger.LogException(e, StringDictionary.Local_App_7);

                // Exceptions stop here. Callers only see false and use it to decide whether to
                // roll back.
                return false;
            }
        }

        #endregion

        #region 属性


        /// <summary>
        /// 价差分析配置
        /// </summary>
        public SpreadsCalculateTemplate SpreadsCalculateModel 
        {
            get
            {
                // Before LoadData this returns null rather than throwing.
                return m_spreadsCalculateConfig?.SpreadsTemplate;
            }
        }

        /// <summary>
        /// 套利公共配置
        /// </summary>
        public ArbitragePublicConfig ArbitragePublicConfig 
        {
            get
            {
                // Null before LoadData, or when no shared arbitrage settings were ever stored.
                return m_spreadsCalculateConfig?.ArbitragePublicConfig;
            }
        }

        /// <summary>
        /// 模板列表
        /// </summary>
        public List<SpreadsCalculateTemplate> Templates 
        {
            get
            {
                // This is the list that the add, rename and delete methods change.
                return m_spreadsCalculateConfig?.Templates;
            }
        }

        /// <summary>
        /// 计算模板最大数量
        /// </summary>
        public int MaxTemplateCount
        {
            get
            {
                // This starts at 20, and LoadData lowers it by the number of system arbitrage
                // templates. With 3 system templates, 17 user templates are reported as the
                // maximum.
                return MaxCount;
            }
        }
        #endregion

    }
}
