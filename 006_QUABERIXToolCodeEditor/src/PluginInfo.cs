/*
 * XML model for plugin descriptors, read and written with XmlSerializer. A root plugins element
 * holds plugin elements whose child elements map to the PluginInfo properties. Supported languages
 * are repeated language elements. Configuration is a list of config elements carrying key and
 * value attributes. PluginInfoCollection keeps one serializer, built in its static constructor,
 * and converts between an instance and an XML string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace QUABERIX.Tool.CodeEditor
{
	[Serializable]
	public class PluginInfo
	{
		[XmlElement("name")]
		public string Name { get; set; }
		[XmlElement("export")]
		public string Export { get; set; }
		[XmlElement("lib")]
		public string Lib { get; set; }
		[XmlElement("entry")]
		public string Entry { get; set; }
		[XmlElement("description")]
		public string Description { get; set; }
		[XmlElement("type")]
		public string Type { get; set; }
		[XmlElement("support_language")]
		public SupportLanguage SupportLanguage { get; set; }
		[XmlElement("configuration")]
		public PluginConfiguration Configuration { get; set; }
		[XmlElement("version")]
		public string Version { get; set; }
		[XmlElement("author")]
		public string Author { get; set; }
		[XmlElement("force")]
		public bool Force { get; set; }
	}

	[Serializable]
	public class SupportLanguage
	{
		/// <summary>
		/// XmlElement on a list writes each entry as a sibling language element with no wrapping
		/// element.
		/// </summary>
		[XmlElement("language")]
		public List<string> Language { get; set; }

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create instances while
		/// reading.
		/// </summary>
		public SupportLanguage() { }

		public SupportLanguage(IEnumerable<string> languages)
		{
			Language = new List<string>(languages);
		}
	}

	[Serializable]
	public class PluginConfiguration
	{
		[XmlElement("config")]
		public List<PluginConfigurationItem> PluginConfigurations { get; set; }
	}

	public class PluginConfigurationItem
	{
		[XmlAttribute("key")]
		public string Key { get; set; }
		[XmlAttribute("value")]
		public string Value { get; set; }
	}

	[Serializable]
	[XmlRoot("plugins")]
	public class PluginInfoCollection
	{
		private static XmlSerializer serializer;

		[XmlElement("plugin")]
		public List<PluginInfo> Plugins { get; set; }

		/// <summary>
		/// Gives 0 instead of throwing when Plugins is null.
		/// </summary>
		public int Count => Plugins?.Count ?? 0;

		static PluginInfoCollection()
		{
			serializer = new XmlSerializer(typeof(PluginInfoCollection));
		}

		public PluginInfoCollection()
		{
			Plugins = new List<PluginInfo>();
		}

		public string Serialize()
		{
			var ns = new XmlSerializerNamespaces();
			// An empty prefix mapped to an empty namespace keeps XmlSerializer from adding its
			// default xsi and xsd declarations to the root.
			ns.Add("", "");
			using (var writer = new StringWriter())
			{
				// Writes this instance and its plugins.
				serializer.Serialize(writer, this, ns);
				// StringWriter reports UTF-16, so the XML declaration names that encoding.
				return writer.GetStringBuilder().ToString();
			}
		}

		public static PluginInfoCollection Deserialize(string xml)
		{
			using (var reader = new StringReader(xml))
			{
				// Malformed XML makes Deserialize throw InvalidOperationException, and the "as"
				// cast gives null for any other result type.
				return serializer.Deserialize(reader) as PluginInfoCollection;
			}
		}
	}
}
