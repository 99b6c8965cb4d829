/*
 * Lists the saved indicator settings, one for each repeated IndicatorItem child element.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    public class IndicatorConfig
    {
        [XmlElement("IndicatorItem")]
        public List<IndicatorItem> Items { get; set; }
    }
}
