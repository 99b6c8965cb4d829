/*
 * Holds the display settings for one quote-board snapshot field, read and written by XmlSerializer
 * as XML attributes and typed to match AbstractSnapshotField. Every setting except Category and
 * Source is a string. The constructor fills in defaults, and XmlSerializer then overwrites only
 * the attributes present in the file, so these defaults apply to any attribute the XML omits.
 */
using System;
using System.Windows;

namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// 快捷字段
    /// </summary>
    public class SnapshotField : AbstractSnapshotField
    {
        #region 属性

        /// <summary>
        /// 标头文字
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string Name { get; set; }

        /// <summary>
        /// 基数（用于计算百分数）。如果基数是固定值，则直接写数值，如果是相对值，按一定规则写，如涨跌幅的基数是昨结，规则则是T-1快照中昨结的字段Id,即1
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string Base { get; set; }
        /// <summary>
        /// 字体颜色相关（要么没有，要么就生成一种NumberColorBrush、BooleanColorBrush），BooleanColorBrush表示只涨跌平三种情况，NumberColorBrush则还存在大于3种的情况
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string ValueBrushType { get; set; }

        /// <summary>
        /// 小数精度
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string Precision { get; set; }

        /// <summary>
        /// 标头备注文字
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string NameSuffix { get; set; }

        /// <summary>
        /// 数值后缀
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string ValueSuffix { get; set; }

        /// <summary>
        /// 是否使用中文计数单位(万、亿0不用）
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string UseChineseUnit { get; set; }

        /// <summary>
        /// 非交易时间是否清空数值
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string ClearBeforeTrade { get; set; }

        /// <summary>
        /// 提示文字 
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string ToolTip { get; set; }

        /// <summary>
        /// 当值为0，是否显示[null]
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string ShowNullDisplayWhenZero { get; set; }

        /// <summary>
        /// 单元宽度
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override string Width { get; set; }

        /// <summary>
        /// 在IUV看盘板设置窗体快捷字段中显示的分类
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override DataCategoryEnum Category { get; set; }

        /// <summary>
        /// 这个数据项在行情中那个位置来的（在IUV看盘板设置窗体快捷字段中显示的分类，用于区分快照中的条目）
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public override DataSourceEnum Source { get; set; }
        #endregion

        #region 构造函数

        /// <summary>
        /// 新建一个<see cref="SnapshotField"/>实例
        /// </summary>
        public SnapshotField()
        {
            // Name and Base start as empty strings rather than null, so code that reads them from
            // a freshly built or partly described field gets "" instead of a null reference.
            Name = String.Empty;
            Base = String.Empty;
            // The default brush is the multi-state "NumberColorBrush" described on ValueBrushType,
            // not "BooleanColorBrush".
            ValueBrushType = "NumberColorBrush";
            // Precision and Width are stored as text, so when loading, an attribute such as
            // Width="abc" is accepted as is and nothing here checks that it is a number.
            Precision = "2";
            NameSuffix = String.Empty;
            ValueSuffix = String.Empty;
            // Both flags default to the text "1". ClearBeforeTrade and ToolTip are not set here
            // and stay null. Category and Source keep their enum value 0.
            UseChineseUnit = "1";
            ShowNullDisplayWhenZero = "1";
            Width = "70";
        }

        #endregion
    }
}
