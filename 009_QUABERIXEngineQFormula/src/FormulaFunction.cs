/*
 * Maps one XML function element to its name attribute and a single nested Item element.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Xml.Serialization;

    [System.Serializable]
    public class FormulaFunction
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("Item")]
        public FormulaFunctionItem Item { get; set; }
    }
}
