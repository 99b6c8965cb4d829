/*
 * Describes one snapshot field in XML attribute form. The base members are overridden as
 * auto-properties carrying [XmlAttribute], so XmlSerializer writes them as attributes rather than
 * child elements. LableBrush, Stretch and Description are added on top.
 */
using System.Xml.Serialization;



namespace QUABERIX.Component.Quote.Common.Model
{
    public class QuaberixQuoteSnapshotLayoutField : AbstractSnapshotField
    {
        [XmlAttribute]
        public string LableBrush { get; set; }

        /// <summary>
        /// A missing attribute reads as false.
        /// </summary>
        [XmlAttribute]
        public bool Stretch { get; set; }
        /// <summary>
        /// 描述，提示信息
        /// </summary>
        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public override string Name { get; set; }


        [XmlAttribute]
        public override string Base { get; set; }

        [XmlAttribute]
        public override string ValueBrushType { get; set; }

        [XmlAttribute]
        public override string Precision { get; set; }

        [XmlAttribute]
        public override string NameSuffix { get; set; }

        [XmlAttribute]
        public override string ValueSuffix { get; set; }
        [XmlAttribute]
        public override string UseChineseUnit { get; set; }
        [XmlAttribute]
        public override string ClearBeforeTrade { get; set; }
        [XmlAttribute]
        public override string ToolTip { get; set; }
        [XmlAttribute]
        public override string ShowNullDisplayWhenZero { get; set; }
        [XmlAttribute]
        public override string Width { get; set; }

        /// <summary>
        /// XmlSerializer writes the enum members by name, so the attribute text must match a member
        /// name exactly.
        /// </summary>
        [XmlAttribute]
        public override DataCategoryEnum Category { get; set; }

        [XmlAttribute]
        public override DataSourceEnum Source { get; set; }
    }
}
