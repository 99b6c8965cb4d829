/*
 * Top-level XML document type: an element named root holding one VarietyIndexs element. DeepClone
 * copies the whole tree by serializing it to a memory stream, rewinding, and deserializing it.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace QUABERIX.Component.Quote
{
	[XmlRoot(ElementName = "root")]
	[Serializable]
	public class VarietySuperpositionIndexRoot
	{
		private VarietyIndexs index;

		[XmlElement("VarietyIndexs")]
		public VarietyIndexs Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		public VarietySuperpositionIndexRoot DeepClone()
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(VarietySuperpositionIndexRoot));
				xmlSerializer.Serialize(memoryStream, this);
				memoryStream.Position = 0L;
				return xmlSerializer.Deserialize(memoryStream) as VarietySuperpositionIndexRoot;
			}
		}
	}
}
