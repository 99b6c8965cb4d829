/*
 * Collects the indicator definitions, one for each repeated IndexItem child element.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    public class Index
    {
        [XmlElement("IndexItem")]
        public List<IndexItem> Items { get; set; }
    }
}
