/*
 * Holds one saved correlation-analysis setup: the period, date type and date range, the two
 * variety lists that form the row and column axes, and a count for each axis. XmlSerializer maps
 * the scalar settings to attributes and the two lists to child elements, and instances sit inside
 * CorrelationUserConfig's template list.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    /// <summary>
    /// 相关性分析模板
    /// </summary>
    [XmlType("CorrelationAnalyzeTemplate")]
    public class CorrelationAnalyzeTemplate : ViewModelBase
    {
        /// <summary>
        /// Because XmlSerializer runs this constructor and then sets only the members it finds,
        /// these defaults survive when the XML omits them, and both lists start empty rather than
        /// null.
        /// </summary>
        public CorrelationAnalyzeTemplate()
        {
            Period = KLinePeriod.Day;
            RowVarieties = new List<CorrelationVariety>();
            ColumnVarieties = new List<CorrelationVariety>();
        }

        /// <summary>
        /// 获取或设置模板名称
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            // Unlike the auto-properties below, Name is kept in the ViewModelBase value store and
            // read and written through its property-expression helpers.
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>
        /// 获取或设置分析周期
        /// </summary>
        [XmlAttribute("Period")]
        public KLinePeriod Period { get; set; }

        /// <summary>
        /// 获取或设置日期类型
        /// </summary>
        [XmlAttribute("DateType")]
        public AnalyzeDateType DateType { get; set; }

        /// <summary>
        /// 获取或设置行品种总数
        /// </summary>
        [XmlAttribute("RowIndex")]
        public int RowIndex { get; set; }

        /// <summary>
        /// 获取或设置列品种总数
        /// </summary>
        [XmlAttribute("ColumnIndex")]
        public int ColumnIndex { get; set; }

        /// <summary>
        /// 获取或设置开始日期
        /// </summary>
        [XmlAttribute("StartDate")]
        public string StartDate { get; set; }

        /// <summary>
        /// 截止日期
        /// </summary>
        [XmlAttribute("EndDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 是否为系统模板
        /// </summary>
        [XmlAttribute("IsSystem")]
        public bool IsSystem { get; set; }

        /// <summary>
        /// 获取或设置Y轴品种
        /// </summary>
        public List<CorrelationVariety> RowVarieties { get; set; }

        /// <summary>
        /// 获取或设置X轴品种
        /// </summary>
        public List<CorrelationVariety> ColumnVarieties { get; set; }
    }
}
