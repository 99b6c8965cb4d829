/*
 * Holds one function's descriptive details, each read from the XML attribute of the same lowercase
 * name, as plain strings with no parsing or checks.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Xml.Serialization;

    [System.Serializable]
    public class FormulaFunctionItem
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlAttribute("description")]
        public string Description { get; set; }
        [XmlAttribute("usage")]
        public string Usage { get; set; }
        [XmlAttribute("algorithm")]
        public string Algorithm { get; set; }
        [XmlAttribute("suchas")]
        public string Suchas { get; set; }

        /// <summary>
        /// Formats as "name - description", and a null part formats as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Name, Description);
        }
    }
}
