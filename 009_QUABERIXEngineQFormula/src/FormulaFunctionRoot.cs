/*
 * Top of the function catalog tree: each repeated FunType child of the root element becomes one
 * function group, and DeepClone copies the tree by writing it to memory as XML and reading it
 * back.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    [System.Serializable]
    [XmlRoot("root")]
    public class FormulaFunctionRoot
    {
        [XmlElement("FunType")]
        public List<FormulaFunctionType> FunctionTypes { get; set; }

        public FormulaFunctionRoot DeepClone()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(FormulaFunctionRoot));
                serializer.Serialize(stream, this);
                // Rewind so that deserialization reads from the start of what was just written.
                stream.Position = 0;
                return serializer.Deserialize(stream) as FormulaFunctionRoot;
            }
        }
    }
}
