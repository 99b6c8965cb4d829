/*
 * Defines the data model for quote-board snapshot fields as it is stored in XML.
 * AbstractSnapshotField declares the shared settings as abstract properties plus a virtual ID, and
 * it bases hashing and text output on ID. SnapshotField and QuaberixQuoteBoardLayoutField both
 * override those settings, and the layout field adds sorting, alignment, background flashing, a
 * value prefix and a plus-sign option. SnapshotFieldsConfig is the root object that XmlSerializer
 * loads, holding a list of SnapshotField entries. Every field setting maps to an XML attribute, so
 * each Field element carries its settings on one line.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace QUABERIX.Component.Quote.Common.Model
{
    /// <summary>
    /// QUABERIX 看盘板自定义  快捷字段配置文件
    /// </summary>
    public class QuaberixQuoteBoardLayoutField : AbstractSnapshotField
    {
        #region 属性

        /// <summary>
        /// 是否可排序
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool CanSort { get; set; }

        /// <summary>
        /// 横向对齐方式
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public HorizontalAlignment HorizontalAlignment { get; set; }
        /// <summary>
        /// 是否支持背景闪烁
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool BackgroundRemind { get; set; }

        /// <summary>
        /// 前缀
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string ValuePrefix { get; set; }

        /// <summary>
        /// 是否显示加号
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool PlusSign { get; set; }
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
        /// 构造函数
        /// </summary>
        public QuaberixQuoteBoardLayoutField()
        {
            // Only these three settings get defaults here. BackgroundRemind and PlusSign stay
            // false. Unlike SnapshotField, the inherited string settings such as Name, Precision
            // and Width stay null, so an attribute missing from the XML leaves null rather than
            // "2" or "70".
            CanSort = true;
            // With the StringEnumConverter on this property, JSON output writes the alignment by
            // name, e.g. "Right", rather than as its number. XML already writes enum names.
            HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            // ValuePrefix starts as "" instead of null, so it can be joined to a value without a
            // null check.
            ValuePrefix = String.Empty;
        }

        #endregion
    }

    /// <summary>
    /// 快捷字段配置文件
    /// </summary>
    public class SnapshotFieldsConfig
    {
        /// <summary>
        /// Serializes as a Fields element holding one Field element per entry, with each property
        /// as an attribute, e.g. &lt;Fields&gt;&lt;Field ID="1" Name="..."
        /// Width="70"/&gt;&lt;/Fields&gt;. The list element type is SnapshotField, so
        /// QuaberixQuoteBoardLayoutField entries do not belong here. The empty constructor does not
        /// create the list, so Fields is null until it is assigned or filled by deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlArray("Fields")]
        [System.Xml.Serialization.XmlArrayItem("Field")]
        public List<SnapshotField> Fields { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SnapshotFieldsConfig()
        {
        }
    }

    /// <summary>
    /// 快捷字段抽象类
    /// </summary>
    public abstract class AbstractSnapshotField
    {
        /// <summary>
        /// The constant equals null, so comparing a string setting against it is a plain null test.
        /// ID, ToolTip and ClearBeforeTrade are null on a new SnapshotField.
        /// </summary>
        public const string InvalidValue = null;

        #region 属性

        /// <summary>
        /// 编号
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public virtual string ID { get; set; }

        /// <summary>
        /// 标头文字
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string Name { get; set; }

        /// <summary>
        /// 基数（用于计算百分数）。如果基数是固定值，则直接写数值，如果是相对值，按一定规则写，如涨跌幅的基数是昨结，规则则是T-1快照中昨结的字段Id,即1
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string Base { get; set; }

        /// <summary>
        /// 字体颜色相关（要么没有，要么就生成一种NumberColorBrush、BooleanColorBrush），BooleanColorBrush表示只涨跌平三种情况，NumberColorBrush则还存在大于3种的情况
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string ValueBrushType { get; set; }

        /// <summary>
        /// 小数精度
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string Precision { get; set; }

        /// <summary>
        /// 标头备注文字
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string NameSuffix { get; set; }

        /// <summary>
        /// 数值后缀
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string ValueSuffix { get; set; }

        /// <summary>
        /// 是否使用中文计数单位(万、亿0不用）
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string UseChineseUnit { get; set; }

        /// <summary>
        /// 非交易时间是否清空数值
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string ClearBeforeTrade { get; set; }

        /// <summary>
        /// 提示文字 
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string ToolTip { get; set; }

        /// <summary>
        /// 当值为0，是否显示[null]
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string ShowNullDisplayWhenZero { get; set; }

        /// <summary>
        /// 单元宽度
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract string Width { get; set; }

        /// <summary>
        /// 在IUV看盘板设置窗体快捷字段中显示的分类
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract DataCategoryEnum Category { get; set; }

        /// <summary>
        /// 这个数据项在行情中那个位置来的（在IUV看盘板设置窗体快捷字段中显示的分类，用于区分快照中的条目）
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public abstract DataSourceEnum Source { get; set; }

        #endregion

        #region 重写object方法

        /// <summary>
        /// 获取这个对象的散列码
        /// </summary>
        /// <returns>散列码</returns>
        public override int GetHashCode()
        {
            // The hash depends only on ID, so ID must be set before the object is put into a
            // HashSet or used as a Dictionary key, because a null ID makes this call throw.
            // Changing ID after insertion leaves the entry filed under the old hash.
            return ID.GetHashCode();
        }

        /// <summary>
        /// 获取对象的字符串值
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // String concatenation treats null as empty: ID "5" with Name "Open" gives "5 Open",
            // while a null ID gives " Open" and a null Name gives "5 ".
            return ID + @" " + Name;
        }

        #endregion
    }
}
