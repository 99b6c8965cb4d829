/*
 * Root element wrapping one IndicatorConfig; DeepClone writes this tree as XML into a memory
 * stream and reads it back, so the copy shares no objects with the original.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.IO;
    using System.Xml.Serialization;

    [System.Serializable]
    [XmlRoot(ElementName = "root")]
    public class IndicatorConfigRoot
    {
        [XmlElement("IndicatorConfig")]
        public IndicatorConfig IndicatorConfig { get; set; }

        public IndicatorConfigRoot DeepClone()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(IndicatorConfigRoot));
                serializer.Serialize(stream, this);
                stream.Position = 0;
                return serializer.Deserialize(stream) as IndicatorConfigRoot;
            }
        }
    }
}
