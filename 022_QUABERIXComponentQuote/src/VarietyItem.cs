/*
 * XML-serializable record of a variety's code, market code and name, each written as an XML
 * attribute of the same name.
 */
using System;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
    [Serializable]
    public class VarietyItem
    {
        #region XmlSerialize

        [XmlAttribute("VarietyCode")]
        public string VarietyCode { get; set; }

        [XmlAttribute("MarketCode")]
        public string MarketCode { get; set; }

        [XmlAttribute("VarietyName")]
        public string VarietyName { get; set; }
        #endregion
    }
}
