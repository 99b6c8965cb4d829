/*
 * Defines the stored root for correlation analysis: one shared settings object plus a flat list of
 * named templates. Each template is written as a Template element directly under the root, with no
 * wrapping element. The shared settings hold the chart series type and keep the last template as a
 * plain name string.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 相关性分析用户配置类
    /// </summary>
    [XmlRoot("CorrelationUserConfig")]
    public class CorrelationUserConfig
    {
        public CorrelationUserConfig()
        {
            // Both members are created up front, so a new config, or one loaded from XML that
            // lacks these elements, has no null parts.
            PublicConfig = new CorrelationPublicConfig();
            Templates = new List<CorrelationAnalyzeTemplate>();
        }
        
        /// <summary>
        /// 获取或设置公共配置
        /// </summary>
        [XmlElement("CorrelationPublicConfig")]
        public CorrelationPublicConfig PublicConfig { get; set; }

        /// <summary>
        /// 获取或设置模板列表
        /// </summary>
        [XmlElement("Template")]
        public List<CorrelationAnalyzeTemplate> Templates { get; set; }
    }

    /// <summary>
    /// 相关性公共配置
    /// </summary>
    [XmlType("CorrelationPublicConfig")]
    public class CorrelationPublicConfig
    {
        /// <summary>
        /// 获取或设置上次使用的模板名称
        /// </summary>
        [XmlAttribute("LastTemplateName")]
        public string LastTemplateName { get; set; }

        /// <summary>
        /// 获取或设置走势类型
        /// </summary>
        public ModulusFE.SeriesTypeEnum SeriesType { get; set; }

        /// <summary>
        /// 重写相等
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            CorrelationPublicConfig model = (CorrelationPublicConfig)obj;
            if (model == null) return false;
            // Only SeriesType is compared, so two configs with different LastTemplateName values
            // still count as equal.
            return this.SeriesType == model.SeriesType;
        }
    }
}
