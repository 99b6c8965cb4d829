using System.Xml;
using System.Xml.Serialization;

namespace QUABERIX.Engine.QFormula
{
    /// <summary>
    /// Plain serializable holder for one indicator line's display settings, mapped to XML
    /// attributes name, size, color and charttype.
    /// </summary>
    [System.Serializable]
    public class IndicatorParam
    {
        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }
        /// <summary>
        /// 线条粗细
        /// </summary>
        [XmlAttribute("size")]
        public double Size { get; set; }
        /// <summary>
        /// 颜色 #FFFFFF  #FFFFFFFF
        /// </summary>
        [XmlAttribute("color")]
        public string Color { get; set; }
        /// <summary>
        /// 线型
        /// </summary>
        [XmlAttribute("charttype")]
        public string ChartType { get; set; }
    }
}
