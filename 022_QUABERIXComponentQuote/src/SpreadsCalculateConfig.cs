/*
 * Models the stored spread calculator settings: shared arbitrage options, the currently selected
 * template and the full template list. XmlSerializer writes the selected template as its own
 * SpreadsTemplate element, so after loading it is a separate copy rather than one of the list's
 * objects. Each list item becomes a sibling element named Templates, with no wrapper.
 * ArbitragePublicConfig starts with exchange-rate calculation switched on and a five-year span,
 * and XML attributes override these values when they are present.
 */
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 价差计算器配置类
    /// </summary>
    [XmlRoot("SpreadsCalculateData")]
    public class SpreadsCalculateConfig
    {
        public SpreadsCalculateConfig()
        {
            // SpreadsTemplate is left null here; only the shared options and the list get starting
            // values.
            ArbitragePublicConfig = new ArbitragePublicConfig();
            Templates = new List<SpreadsCalculateTemplate>();
        }

        /// <summary>
        /// 获取或设置公共配置
        /// </summary>
        [XmlElement("ArbitragePublicConfig")]
        public ArbitragePublicConfig ArbitragePublicConfig { get; set; }

        /// <summary>
        /// 获取或设置选中价差计算模板
        /// </summary>
        [XmlElement("SpreadsTemplate")]
        public SpreadsCalculateTemplate SpreadsTemplate { get; set; }

        /// <summary>
        /// 获取或设置价差计算模板
        /// </summary>
        [XmlElement("Templates")]
        public List<SpreadsCalculateTemplate> Templates { get; set; }
    }


    /// <summary>
    /// 价差计算器模板
    /// </summary>
    [XmlType("SpreadsCalculateTemplate")]
    public class SpreadsCalculateTemplate : ViewModelBase
    {
        /// <summary>
        /// 获取或设置名称
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get { return GetValue(() => Name); }
            // Name goes through the ViewModelBase value store, while the other members are plain
            // auto-properties. IsSystem has no attribute mapping, so it is written as a child
            // element.
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 获取或设置价差计算器模板
        /// </summary>
        [XmlElement("SpreadsCalculateModel")]
        public SpreadsCalculateModel SpreadsCalculateModel { get; set; }

        /// <summary>
        /// 获取或设置是否为系统预设模板
        /// </summary>
        public bool IsSystem { get; set; }
    }

    /// <summary>
    /// 套利公共配置
    /// </summary>
    [XmlType("ArbitragePublicConfig")]
    public class ArbitragePublicConfig
    {
        public ArbitragePublicConfig()
        {
            // 默认选中汇率计算
            IsCalculateExchangeRate = true;

            // 默认查询最近5年
            DateTime now = DateTime.Now;
            // The span runs from five years before the current year to the current year, both read
            // from local time, so a clock reading in year Y gives StartYear Y-5 and EndYear Y.
            now = now.AddYears(-5);
            StartYear = now.Year;
            now = DateTime.Now;
            EndYear = now.Year;
        }

        /// <summary>
        /// 获取或设置上次使用的模板名称
        /// </summary>
        [XmlAttribute("LastTemplateName")]
        public string LastTemplateName { get; set; }

        /// <summary>
        /// 获取或设置上次时间价差图表类型
        /// </summary>
        [XmlAttribute("ChartType")]
        public StockChartType ChartType { get; set; }

        /// <summary>
        /// 获取或设置上次时间格式
        /// </summary>
        [XmlAttribute("TimeShowType")]
        public DateTimeShowType TimeShowType { get; set; }

        /// <summary>
        /// 获取或设置是否计算汇率
        /// </summary>
        [XmlAttribute("IsCalculateExchangeRate")]
        public bool IsCalculateExchangeRate { get; set; }

        /// <summary>
        /// 获取或设置开始年份
        /// </summary>
        [XmlAttribute("StartYear")]
        public int StartYear { get; set; }

        /// <summary>
        /// 获取或设置结束年份
        /// </summary>
        [XmlAttribute("EndYear")]
        public int EndYear { get; set; }
    }
}
