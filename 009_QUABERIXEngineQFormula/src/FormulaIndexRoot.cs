/*
 * Root element wrapping one Index of indicator definitions; DeepClone copies it by serializing to
 * memory and reading it back, so only XML-mapped members carry over into the copy.
 */
namespace QUABERIX.Engine.QFormula
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    [System.Serializable]
    [XmlRoot(ElementName = "root")]
    public class FormulaIndexRoot
    {
        [XmlElement("Index")]
        public Index Index { get; set; }

        public FormulaIndexRoot DeepClone()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(FormulaIndexRoot));
                serializer.Serialize(stream, this);
                stream.Position = 0;
                return serializer.Deserialize(stream) as FormulaIndexRoot;
            }
        }
    }
}
