/*
 * Groups functions under one category with type and name attributes, and each repeated Fun child
 * element becomes one FormulaFunction in the list.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.Serializable]
    public class FormulaFunctionType
    {
        [XmlAttribute("type")]
        public string Type { get; set; }
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlElement("Fun")]
        public List<FormulaFunction> Functions { get; set; }
    }
}
