/*
 * Names one indicator and keeps its parameter values under an IndicatorParam element, with each
 * value written as an Item child.
 */
namespace QUABERIX.Engine.QFormula
{
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    [System.Serializable]
    public class IndicatorItem
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlArray("IndicatorParam")]
        [XmlArrayItem("Item")]
        public List<IndicatorParam> Params { get; set; }

        /// <summary>
        /// Copies through an XML round trip, so the result shares no list or parameter objects with
        /// this item.
        /// </summary>
        public IndicatorItem DeepClone()
        {
            using (var stream = new MemoryStream())
            {
                var serializer = new XmlSerializer(typeof(IndicatorItem));
                serializer.Serialize(stream, this);
                stream.Position = 0;
                return serializer.Deserialize(stream) as IndicatorItem;
            }
        }
    }
}
